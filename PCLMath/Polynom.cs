/*
 * Models equation sides as flat lists. Member holds a factor, a value and an x flag, Operation
 * holds an operator key checked against Constants.Operations, and Polynom keeps an ordered Body of
 * both. Equation pairs two Polynoms with the solution value. Rendering walks Body in order and
 * concatenates each item's text or HTML, while AbsoluteCalculate folds Body left to right. Because
 * an x member stores the chosen x in Value, that fold evaluates a side at that x.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace PCLMath
{
    /// <summary>
    /// Kind tag returned by getMemberType; AbsoluteCalculate switches on it instead of testing
    /// types.
    /// </summary>
    public enum PolynomMemberType
    {
        Member,
        Operation,
        Polynom
    }

    public abstract class PolynomMember
    {
        public abstract PolynomMemberType getMemberType();
        /// <summary>
        /// Trim is accepted but not read by any override shown here.
        /// </summary>
        public abstract String ToHTMLString(bool Trim = false);
    }

    public abstract class Mem : PolynomMember
    {
        public abstract PolynomMember Add(PolynomMember pm);
        public abstract PolynomMember Sub(PolynomMember pm);
        public abstract PolynomMember Mul(PolynomMember pm);
        public abstract PolynomMember Div(PolynomMember pm);
        public abstract PolynomMember Pow(PolynomMember pm);
    }

    /// <summary>
    /// A term Factor•Value, or Factor•x when isVariable is set; Value then holds the value of x,
    /// which lets arithmetic evaluate it.
    /// </summary>
    public class Member : Mem
    {
        /// <summary>
        /// Adds one Member to enother
        /// </summary>
        /// <param name="pm">Another Member</param>
        /// <returns>returns sum of the Member</returns>
        public override PolynomMember Add(PolynomMember pm)
        {
            // Folds both terms to a plain constant with Factor 1, whatever their isVariable flags;
            // for example 2•3 plus 1•4 gives 10. pm must be a Member.
            return new Member() { Factor = 1, Value = Factor * Value + (pm as Member).Factor * (pm as Member).Value, isVariable = false };
        }
        public override PolynomMember Sub(PolynomMember pm)
        {
            return new Member() { Factor = 1, Value = Factor * Value - (pm as Member).Factor * (pm as Member).Value, isVariable = false };
        }

        public override PolynomMember Mul(PolynomMember pm)
        {
            return new Member() { Factor = 0, isVariable = false, Value = 1 };
        }

        public override PolynomMember Div(PolynomMember pm)
        {
            return new Member() { Factor = 0, isVariable = false, Value = 1 };
        }

        public override PolynomMember Pow(PolynomMember pm)
        {
            return new Member() { Factor = 0, isVariable = false, Value = 1 };
        }

        public double Factor { get; set; }
        public bool isVariable { get; set; }
        public double Value { get; set; }

        /// <summary>
        /// Two x terms merge into one with summed factors and m1's Value, for example 2•x + 3•x
        /// gives 5•x. A single x term stays unmerged as m1, plus, m2, and two constants collapse to
        /// one constant. The result is always a new Polynom.
        /// </summary>
        public static Polynom operator +(Member m1, Member m2)
        {
            Polynom p = new Polynom();
            p.Body = new List<PolynomMember>();

            if (m1.isVariable || m2.isVariable)
            {
                if (m1.isVariable && m2.isVariable)
                {
                    Member m = new Member()
                    {
                        Factor = m1.Factor + m2.Factor,
                        isVariable = true,
                        Value = m1.Value
                    };
                    p.Body.Add(m);
                }
                else
                {
                    p.Body.Add(m1);
                    p.Body.Add(new Operation() { operation = Constants.plus });
                    p.Body.Add(m2);
                }
                return p;
            }

            Member m_ = new Member()
            {
                Factor = 1,
                Value = m1.Factor * m1.Value + m2.Factor * m2.Value,
                isVariable = false

            };
            p.Body.Add(m_);
            return p;
        }

        /// <summary>
        /// Mirrors the + operator with subtraction: 5•x − 2•x gives 3•x, and 2•3 − 1•4 gives a
        /// constant 2.
        /// </summary>
        public static Polynom operator -(Member m1, Member m2)
        {
            Polynom p = new Polynom();
            p.Body = new List<PolynomMember>();

            if (m1.isVariable || m2.isVariable)
            {
                if (m1.isVariable && m2.isVariable)
                {
                    Member m = new Member()
                    {
                        Factor = m1.Factor - m2.Factor,
                        isVariable = true,
                        Value = m1.Value
                    };
                    p.Body.Add(m);
                }
                else
                {
                    p.Body.Add(m1);
                    p.Body.Add(new Operation() { operation = Constants.minus });
                    p.Body.Add(m2);
                }
                return p;
            }

            Member m_ = new Member()
            {
                Factor = 1,
                Value = m1.Factor * m1.Value - m2.Factor * m2.Value,
                isVariable = false

            };
            p.Body.Add(m_);
            return p;
        }

        /// <summary>
        /// Prints Factor only when it is not 1 and never multiplies it in: Factor 3 with isVariable
        /// gives "3•X", Factor 2 with Value 4 gives "2•4", and Factor 1 with Value 5 gives "5".
        /// </summary>
        public override string ToString()
        {
            String ret = "";

            if (Factor != 1)
            {
                ret += Factor.ToString() + "•";
            }
            if (isVariable)
            {
                ret += "X";
            }
            else
            {
                ret += Value;
            }
            return ret;


        }

        public override string ToHTMLString(bool Trim = false)
        {
            String ret = "";

            if (Factor != 1)
            {
                ret += Factor.ToString() + "•";
            }
            if (isVariable)
            {
                ret += "<i>x</i>";
            }
            else
            {
                ret += Value;
            }
            return ret;
        }

        public override PolynomMemberType getMemberType()
        {
            return PolynomMemberType.Member;
        }
    }
    public class Operation : PolynomMember
    {
        /// <summary>
        /// Any key that Constants.Operations lacks throws ArgumentException, so an Operation set
        /// through this property carries a known key.
        /// </summary>
        public int operation { get { return _operation; } set { if (Constants.Operations.ContainsKey(value)) { this._operation = value; } else { throw new ArgumentException(); } } }

        private int _operation;

        public override string ToString()
        {
            return Constants.Operations[operation];
        }

        public string SpecialToString()
        {
            // Uses the same key in Constants.HTMLOperations, so both tables must hold every
            // operator used.
            return Constants.HTMLOperations[operation];
        }

        public override PolynomMemberType getMemberType()
        {
            return PolynomMemberType.Operation;
        }

        public override string ToHTMLString(bool Trim = false)
        {
            return String.Format(Resource.OperationHTMLTemplate, SpecialToString());
        }
    }
    public class Polynom : PolynomMember
    {
        public List<PolynomMember> Body { get; set; }

        public Polynom()
        {
            Body = new List<PolynomMember>();
        }

        public override PolynomMemberType getMemberType()
        {
            return PolynomMemberType.Polynom;
        }

        public override string ToString()
        {
            StringBuilder ret = new StringBuilder();
            foreach (PolynomMember p in Body)
            {
                ret.Append(p.ToString());
            }
            return ret.ToString();
        }

        /// <summary>
        /// Both operands are reduced to Factor times Value, so the result is always a constant with
        /// Factor 1.
        /// </summary>
        public Member AbsoluteAdd(Member Dest, Member Src)
        {
            return new Member() { Factor = 1, isVariable = false, Value = Dest.Factor * Dest.Value + Src.Factor * Src.Value };
        }

        public Member AbsoluteSubtract(Member Dest, Member Src)
        {
            return new Member() { Factor = 1, isVariable = false, Value = Dest.Factor * Dest.Value - Src.Factor * Src.Value };
        }

        /// <summary>
        /// Worked example: Body [2•3, minus, 1•x] with x's Value 4 gives 0 + 6 = 6, then 6 − 4 = 2.
        /// </summary>
        public Member AbsoluteCalculate()
        {
            // Starts from Constants.ZeroMember, so the first Member is combined with it under an
            // implicit plus.
            Member ret = Constants.ZeroMember;

            Operation op = new Operation() { operation = Constants.plus };

            foreach (PolynomMember pm in Body)
            {
                switch (pm.getMemberType())
                {
                    case PolynomMemberType.Member:
                        {
                            if (op.operation == Constants.plus)
                            {

                                ret = AbsoluteAdd(ret, (Member)(pm));
                            }

                            // An operator other than plus or minus leaves ret unchanged, so the
                            // Member after it is skipped.
                            if (op.operation == Constants.minus)
                            {

                                ret = AbsoluteSubtract(ret, (Member)pm);
                            }
                            break;
                        }
                    case PolynomMemberType.Operation:
                        {
                            op = pm as Operation;
                            break;
                        }
                    default:
                        {
                            // A Polynom nested inside Body ends the evaluation with this
                            // exception.
                            throw new ArgumentException("Unknown member");

                        }
                }
            }
            return ret;
        }

        public override string ToHTMLString(bool Trim = false)
        {
            StringBuilder ret = new StringBuilder();
            foreach (PolynomMember p in Body)
            {
                ret.Append(p.ToHTMLString());
            }
            return ret.ToString();
        }
    }

    /// <summary>
    /// variable holds the x value the sides were built around; SimpleEngine.GenerateEq sets it
    /// through an object initializer.
    /// </summary>
    public class Equation
    {
        public Polynom Left { get; }
        public Polynom Right { get; }
        public double variable;

        public Equation(Polynom left, Polynom right)
        {
            Left = left;
            Right = right;
        }

        public string ToStringDebug()
        {
            // Adds the solution on its own line after the equation, for debugging.
            return Left.ToString() + "=" + Right.ToString() + "\r\nX=" + variable + "\r\n";
        }

        public override string ToString()
        {
            return Left.ToString() + "=" + Right.ToString();
        }

        public string ToHTMLString()
        {
            return Left.ToHTMLString() + "=" + Right.ToHTMLString();
        }


    }
}
