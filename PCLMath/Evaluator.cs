using System;
using System.Collections.Generic;
using System.Linq;

namespace PCLMath
{
    public class Evaluator
    {
        /// <summary>
        /// Shunting-yard evaluation of operands and Constants operation codes. An opening bracket is
        /// pushed first as a sentinel, so the whole expression behaves as if wrapped in brackets.
        /// </summary>
        public Fraction EvaluateExpression(List<PolynomMember> Exp)
        {
            Stack<Fraction> values = new Stack<Fraction>();
            Stack<PolynomMember> operations = new Stack<PolynomMember>();
            operations.Push(new Operation { operation = Constants.open });

            int i = 0;
            // The loop runs one step past the last member; that extra step acts as the closing
            // parenthesis for the sentinel and flushes all pending operations.
            while (i <= Exp.Count())
            {
                if (i == Exp.Count() || (Exp[i].getMemberType() == PolynomMemberType.Operation && (Exp[i] as Operation).operation == Constants.close))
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
        /// Applies stacked operations until the nearest opening bracket is reached, then discards
        /// it. A closing bracket with no matching opening one runs out the stack and throws.
        /// </summary>
        private void ProcessClosingParenthesis(Stack<Fraction> vStack, Stack<PolynomMember> opStack)
        {
            PolynomMember CurrOp = opStack.Peek();
            while (CurrOp.getMemberType() == PolynomMemberType.Operation && (CurrOp as Operation).operation != Constants.open)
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
        /// Decides whether the stacked operation must run before the incoming one is pushed. Minus
        /// and plus flush everything down to an opening bracket. Mul and div flush only mul, div
        /// and power, so they are equal precedence and left-associative. Power flushes nothing, so
        /// it binds tighter and is right-associative. Examples: 2•3^2 = 18, 2^3^2 = 2^(3^2) = 512.
        /// </summary>
        private bool OperatorCausesEvaluation(Operation op, Operation prevOp)
        {
            bool ce = false;
            switch (op.operation)
            {
                case Constants.minus:
                case Constants.plus:
                    ce = prevOp.operation != Constants.open;
                    break;
                case Constants.mul:
                case Constants.div:
                    ce = (prevOp.operation == Constants.mul) || (prevOp.operation == Constants.div) || (prevOp.operation == Constants.power);
                    break;
                case Constants.close:
                    ce = true;
                    break;
                default:
                    break;
            }
            return ce;
        }

        private void ExecuteOperation(Stack<Fraction> vStack, Stack<PolynomMember> opStack)
        {
            // The right operand was pushed last, so it is popped first; the order matters for
            // minus, div and power.
            Fraction fr2 = vStack.Pop();
            Fraction fr1 = vStack.Pop();
            PolynomMember op = opStack.Pop();
            // An unknown operation code leaves this placeholder, which is 0, as the result.
            Fraction res = new Fraction(1, 0, 0, 1);
            switch ((op as Operation).operation)
            {
                case Constants.plus:
                    res = fr1.Add(fr2) as Fraction;
                    break;

                case Constants.minus:
                    res = fr1.Sub(fr2) as Fraction;
                    break;

                case Constants.mul:
                    res = fr1.Mul(fr2) as Fraction;
                    break;

                case Constants.div:
                    res = fr1.Div(fr2) as Fraction;
                    break;

                case Constants.power:
                    res = fr1.Pow(fr2) as Fraction;
                    break;

                default:
                    break;
            }
            vStack.Push(res);
        }
    }
}
