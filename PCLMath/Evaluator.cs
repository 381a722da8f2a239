using System;
using System.Collections.Generic;
using System.Linq;

namespace PCLMath
{
    public class Evaluator
    {
        /// <summary>
        /// Shunting-yard evaluation: operation 5 acts as an opening parenthesis and 6 as a closing
        /// one. A sentinel 5 is pushed first so the whole expression behaves as if wrapped in
        /// parentheses.
        /// </summary>
        public Fraction EvaluateExpression(List<PolynomMember> Exp)
        {
            Stack<Fraction> values = new Stack<Fraction>();
            Stack<PolynomMember> operations = new Stack<PolynomMember>();
            operations.Push(new Operation { operation = 5 });

            int i = 0;
            // The loop runs one step past the last member; that extra step acts as the closing
            // parenthesis for the sentinel and flushes all pending operations.
            while (i <= Exp.Count())
            {
                if (i == Exp.Count() || (Exp[i].getMemberType() == PolynomMemberType.Operation && (Exp[i] as Operation).operation == 6))
                {
                    ProcessClosingParenthesis(values, operations);
                    ++i;
                }
                else if (Exp[i].getMemberType() == PolynomMemberType.Member)
                    i = ProcessInputNumber(Exp[i] as Fraction, i, values);
                else
                {
                    ProcessInputOperator((Operation)Exp[i], values, operations);
                    ++i;
                }
            }
            // After the final flush exactly one value should remain. An empty expression leaves
            // the value stack empty, and Pop then throws.
            return values.Pop();
        }

        /// <summary>
        /// Applies stacked operations until the nearest 5 is reached, then discards that 5. A 6
        /// with no matching 5 runs out the stack and throws.
        /// </summary>
        private void ProcessClosingParenthesis(Stack<Fraction> vStack, Stack<PolynomMember> opStack)
        {
            PolynomMember CurrOp = opStack.Peek();
            while (CurrOp.getMemberType() == PolynomMemberType.Operation && (CurrOp as Operation).operation != 5)
            {
                ExecuteOperation(vStack, opStack);
                CurrOp = opStack.Peek();
            }
            opStack.Pop();
        }

        private int ProcessInputNumber(Fraction val, int pos, Stack<Fraction> vStack)
        {
            vStack.Push(val);
            ++pos;
            return pos;
        }

        private void ProcessInputOperator(Operation op, Stack<Fraction> vStack, Stack<PolynomMember> opStack)
        {
            // The cast assumes every operation-stack entry is an Operation.
            while (opStack.Count > 0 && OperatorCausesEvaluation(op, (Operation)opStack.Peek()))
            {
                ExecuteOperation(vStack, opStack);
            }
            opStack.Push(op);
        }

        /// <summary>
        /// Decides whether the stacked operation must run before the incoming one is pushed. 1 and
        /// 2 flush everything down to a 5. 3 and 4 flush only 3, 4 and 7, so they are equal
        /// precedence and left-associative. 7 flushes nothing, so it binds tighter and is
        /// right-associative. Examples: 2•3^2 = 18, 2^3^2 = 2^(3^2) = 512.
        /// </summary>
        private bool OperatorCausesEvaluation(Operation op, Operation prevOp)
        {
            bool ce = false;
            switch (op.operation)
            {
                case 1:
                case 2:
                    ce = prevOp.operation != 5;
                    break;
                case 3:
                case 4:
                    ce = (prevOp.operation == 3) || (prevOp.operation == 4) || (prevOp.operation == 7);
                    break;
                case 6:
                    ce = true;
                    break;
                default:
                    break;
            }
            return ce;
        }

        private void ExecuteOperation(Stack<Fraction> vStack, Stack<PolynomMember> opStack)
        {
            // The right operand was pushed last, so it is popped first; the order matters for 1, 4
            // and 7.
            Fraction fr2 = vStack.Pop();
            Fraction fr1 = vStack.Pop();
            PolynomMember op = opStack.Pop();
            // An unknown operation code leaves this placeholder, which is 1, as the result.
            Fraction res = new Fraction(1, 0, 0, 1);
            switch ((op as Operation).operation)
            {
                case 2:
                    res = fr1.Add(fr2) as Fraction;
                    break;

                case 1:
                    res = fr1.Sub(fr2) as Fraction;
                    break;

                case 3:
                    res = fr1.Mul(fr2) as Fraction;
                    break;

                case 4:
                    res = fr1.Div(fr2) as Fraction;
                    break;

                case 7:
                    res = fr1.Pow(fr2) as Fraction;
                    break;

                default:
                    break;
            }
            vStack.Push(res);
        }
    }
}
