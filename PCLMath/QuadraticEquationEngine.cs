using System.Collections.Generic;

namespace PCLMath
{
    /// <summary>
    /// This is a temporary class for quadratic equation purposes.
    /// </summary>
    public class QuadraticEquationEngine
    {
        private IFractionQuizGenerationSettings _settings;

        public QuadraticEquationEngine(IFractionQuizGenerationSettings settings)
        {
            _settings = settings;
        }

        /// <summary>
        /// Generate an equation with 2 variabled engine.
        /// </summary>
        /// <param name="reduce">Divide all coefficients by the leading coefficient.</param>
        /// <returns>The statement.</returns>
        public PEntity GenerateStatement(bool reduce=false)
        {

            //(x-p)(y-q)=xy-qx-py+pq=xy+(-qx-py)+(pq)

            Fraction p, q, d, a, b, c;
            // The polynomial is (a·x + b)(q·x + p), with b = −a·c and p = −q·d, so its roots are c
            // and d.
            Fraction A=0, B=0, C=0;
            
            bool redraw;


            do
            {
                redraw = false;
                a = Infra.GetNextRandomFraction(_settings);
                c = Infra.GetNextRandomFraction(_settings);

                // b and p are derived from the chosen roots c and d. Example: a = 2, c = 3, q = 1,
                // d = −4 gives b = −6, p = 4, and 2x² + 2x − 24.
                b=(-1)*a * c;
                c.IsVariable = true;

                q = Infra.GetNextRandomFraction(_settings);
                d = Infra.GetNextRandomFraction(_settings);
                p = (-1) * q * d;
                d.IsVariable = true;

                // A zero a or q would make the leading coefficient zero and break the reduce
                // division. continue re-tests redraw and draws again.
                if (a.EqualsTo(0) || q.EqualsTo(0))
                {
                    redraw = true;
                    continue;
                }

                

                A = a * q;
                B = a * p + b * q;
                C = b * p;

                if (reduce)
                {
                    // Dividing by a·q makes the leading coefficient 1 and leaves the roots
                    // unchanged.
                    A = a * q / (a * q);
                    B = (a * p + b * q)/(a*q);
                    C = (b * p)/(a*q);
                }
            }
            while (redraw);

            QuadraticEquationEntity statement = new QuadraticEquationEntity(A,B,C);

            statement.Answers = new List<Fraction>();
            // The answers are the roots c and d, in that order.
            statement.Answers.Add(c);
            statement.Answers.Add(d);

            return statement;
        }

    }
}
