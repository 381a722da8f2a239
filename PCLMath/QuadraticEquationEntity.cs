/*
 * Builds a PEntity chain from three fraction coefficients a, b and c. The chain is a and a
 * multiply sign unless a equals 1, then a power entity of two fixed fractions, then the signed b
 * term times a fixed fraction, then the signed c term. A zero b or c is left out. A negative
 * coefficient becomes a minus operation followed by its negation.
 */
using System.Collections.Generic;

namespace PCLMath
{
    public class QuadraticEquationEntity : PEntity
    {
        private Fraction _a;
        private Fraction _b;
        private Fraction _c;

        public QuadraticEquationEntity(Fraction a, Fraction b, Fraction c)
        {
            _a = a;
            _b = b;
            _c = c;
            // The inherited chain is started fresh before anything is appended, so the order of
            // the AddToChain calls below is the display order.
            _chain = new List<PEntity>();

            if (!(a.EqualsTo(1)))
            {
                AddToChain(new FractionSingleEntity() { Data = a });
                AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.mul }));
            }

            AddToChain(new FractionPowerEntity(
                  new FractionSingleEntity() { Data = new Fraction(1, 1, 0, 1, true) }, new FractionSingleEntity() { Data = new Fraction(1, 2, 0, 1, false) }));

            if (!(b.EqualsTo(0)))
            {
                // Example: b = −3 appends a minus operation and then 3, so the sign is not shown
                // twice.
                if (b.Sign < 0)
                {
                    AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.minus }));
                    AddToChain(new FractionSingleEntity() { Data = b * (-1) });
                }
                else
                {
                    AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.plus }));
                    AddToChain(new FractionSingleEntity() { Data = b });
                }

                AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.mul }));
                // This is the same fixed fraction that serves as the power entity's base.
                AddToChain(new FractionSingleEntity() { Data = new Fraction(1, 1, 0, 1, true) });

            }



            if (!c.EqualsTo(0))
            {
                if (c.Sign < 0)
                {
                    AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.minus }));
                    AddToChain(new FractionSingleEntity() { Data = c * (-1) });

                }
                else
                {
                    AddToChain(new OperationSingleEntity(new Operation() { operation = Constants.plus }));
                    AddToChain(new FractionSingleEntity() { Data = c });
                }
            }
        }

        public override int GetWeight()
        {
            return 14;
        }

        public override string ToHTMLString(bool Trim = false)
        {
            return base.ToHTMLString(Trim);
        }
    }
}
