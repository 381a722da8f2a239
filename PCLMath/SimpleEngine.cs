/*
 * Generates random linear equations in x that have a known integer solution. GenerateEq picks x
 * and fills the left side, then the right side, through GeneratePolynom. The two sides share
 * varCount, so the rules' x-term cap covers both. The equation is redrawn when both sides have the
 * same x factor. Finally a constant is appended to the right side so that both sides evaluate
 * equal at the chosen x.
 */
using System;
using System.Linq;

namespace PCLMath
{
    public class SimpleEngine
    {
        /// <summary>
        /// Seeded from the current millisecond, so engines created in the same millisecond produce
        /// the same equations.
        /// </summary>
        private Random r = new Random(DateTime.Now.Millisecond);
        /// <summary>
        /// Counts x members placed in the current equation; only Init resets it, at the start of
        /// GenerateEq.
        /// </summary>
        private int varCount;

        void Init()
        {
            varCount = 0;
        }

        private void GeneratePolynom(ref Polynom poly, int count, double xVal, IGeneralSettings rules)
        {
            for (int i = 0; i < count; i++)
            {
                // Random.Next excludes its upper bound, so factors run from getminFactor to
                // getmaxFactor minus 1.
                int num = r.Next(rules.getminFactor(), rules.getmaxFactor());
                // r.Next(1, 100) yields 1 to 99, so while the cap allows, a member becomes x 49
                // times in 99.
                bool isVar = (varCount < rules.getsimilarVarCount()) && (r.Next(1, 100) > 50);
                double val = isVar ? xVal : r.Next(1, rules.getmaxVar() + 1);

                if (isVar)
                {
                    varCount++;
                }

                Member m = new Member() { Factor = num, isVariable = isVar, Value = val };
                poly.Body.Add(m);

                // Operators go only between members, so a side of count members gets count − 1
                // operators.
                if (i != count - 1)
                {
                    int anumber = r.Next(1, 100);
                    Operation o = new Operation() { operation = (anumber > 50) ? Constants.plus : Constants.minus };
                    poly.Body.Add(o);

                }
            }
        }


        /// <summary>
        /// The sum of the signed factors of a side's x terms.
        /// </summary>
        private static double XFactor(Polynom poly)
        {
            double factor = 0;
            int op = Constants.plus;
            foreach (PolynomMember pm in poly.Body)
            {
                if (pm is Operation)
                    op = ((Operation)pm).operation;
                else if (((Member)pm).isVariable)
                    factor += op == Constants.minus ? -((Member)pm).Factor : ((Member)pm).Factor;
            }
            return factor;
        }

        public Equation GenerateEq(IGeneralSettings rules)
        {
            Init();
            double leftValue = 0;
            double rightValue = 0;

            // x is drawn from 1 to 9.
            double variable = r.Next(1, 10);
            Polynom left = new Polynom();
            Polynom right = new Polynom();

            //Fill left part of equation
            GeneratePolynom(ref left, rules.getleftCount(), variable, rules);



            //Fill right part of equation
            if (left.Body.Where(l => l.getMemberType() == PolynomMemberType.Member).Where(u =>
            ((Member)u).isVariable).Count() == 0)
            {
                // Reached only when the left side has no x term, so the equation always contains
                // x. The upper bound is exclusive, so num is always getminFactor, and the trailing
                // plus links this term to the generated members.
                int num = r.Next(rules.getminFactor(), rules.getminFactor() + 1);

                varCount++;

                Member m = new Member() { Factor = num, isVariable = true, Value = variable };
                right.Body.Add(m);

                Operation o = new Operation() { operation = Constants.plus };
                right.Body.Add(o);
            }

            GeneratePolynom(ref right, rules.getrightCount(), variable, rules);

            // Equal x factors on both sides would make every x a solution, so such an equation is
            // drawn again.
            if (XFactor(left) == XFactor(right))
                return GenerateEq(rules);

            // Both sides are evaluated at x, because x members store x in Value.
            leftValue = left.AbsoluteCalculate().Value;
            rightValue = right.AbsoluteCalculate().Value;
            if (rightValue != leftValue)
            {
                // Example: left 7 and right 10 give the right side a trailing minus 3, and left 10
                // and right 7 give plus 3; either way both sides then evaluate to the left value.
                if ((rightValue - leftValue) > 0)
                {
                    Operation o = new Operation() { operation = Constants.minus };
                    right.Body.Add(o);

                    Member m1 = new Member() { Factor = 1, isVariable = false, Value = (rightValue - leftValue) };
                    right.Body.Add(m1);
                }
                else
                {
                    Operation o = new Operation() { operation = Constants.plus };
                    right.Body.Add(o);

                    Member m1 = new Member() { Factor = 1, isVariable = false, Value = (leftValue - rightValue) };
                    right.Body.Add(m1);
                }
            }
            return new Equation(left, right) { variable = variable };
        }
    }
}
