/*
 * These tests check Evaluator and FractionEngine on hand-built chains and on generated statements.
 * The Evaluate helper turns its arguments into a chain of polynomial members and returns the value
 * as a Rational. Generated statements are drawn many times and each is checked against its
 * settings: no vacant slots left, only the allowed operators, an exact quotient where the division
 * is meant to come out whole, and the target value reached by SplitEngine. Rendering is checked
 * through Program.Plain, which turns the HTML into text such as "(1 + 2) • 3".
 */
using System.Collections.Generic;
using System.Linq;
using PCLMath;
using Xunit;
using static QMath.Console.Program;

namespace QMath.Tests
{
    public class ExpressionTests
    {
        static PolynomMember Op(int code) => new Operation { operation = code };

        /// <summary>
        /// Boxed ints count as operation codes from Constants, and every number must be passed as a
        /// long (2L) to become a Fraction. A plain 2 would be read as an operation code.
        /// </summary>
        static Rational Evaluate(params object[] members) =>
            Rational.Of(new Evaluator().EvaluateExpression(members.Select(m => m is int code ? Op(code) : (PolynomMember)(Fraction)(long)m).ToList()));

        [Fact]
        public void EvaluatorFollowsBracketsPrecedenceAndPowers()
        {
            // Multiplication binds first: 2 + 3·4 = 14. The brackets in the next line give (2 +
            // 3)·4 = 20.
            Assert.Equal(new Rational(14, 1), Evaluate(2L, Constants.plus, 3L, Constants.mul, 4L));
            Assert.Equal(new Rational(20, 1), Evaluate(Constants.open, 2L, Constants.plus, 3L, Constants.close, Constants.mul, 4L));
            // Subtraction and division group from the left: 10 - 4 - 3 = 3, not 9, and 8 / 2 / 2 =
            // 2, not 8.
            Assert.Equal(new Rational(3, 1), Evaluate(10L, Constants.minus, 4L, Constants.minus, 3L));
            Assert.Equal(new Rational(2, 1), Evaluate(8L, Constants.div, 2L, Constants.div, 2L));
            // A power binds before + and •, giving 1 + 16 and 2·9. Powers group from the right:
            // 2^(3^2) = 512, not 64.
            Assert.Equal(new Rational(17, 1), Evaluate(1L, Constants.plus, 2L, Constants.power, 4L));
            Assert.Equal(new Rational(18, 1), Evaluate(2L, Constants.mul, 3L, Constants.power, 2L));
            Assert.Equal(new Rational(512, 1), Evaluate(2L, Constants.power, 3L, Constants.power, 2L));
            // A negative number is written as (0 - n), so this is 2^(-2)·(-1) = -1/4.
            Assert.Equal(new Rational(-1, 4), Evaluate(2L, Constants.power, Constants.open, 0L, Constants.minus, 2L, Constants.close, Constants.mul, Constants.open, 0L, Constants.minus, 1L, Constants.close));
        }

        [Fact]
        public void GenerateStatementSpendsItsWeightWithinTheBounds()
        {
            Assert.IsType<FractionSingleEntity>(new FractionEngine(new Exp02PlusMinusSimpleStatements()).GenerateStatement());
            for (int i = 0; i < 50; i++)
            {
                // A statement whose value can't be found (a zero divisor) comes back null.
                var expression = new FractionEngine(new ExpressionFractionStatements()).GenerateStatement();
                if (expression == null)
                {
                    continue;
                }
                Assert.IsType<FractionExpressionEntity>(expression);
                // No VacantEntity may remain, so every slot of the statement was filled.
                Assert.DoesNotContain(expression.GetEntityChain(), e => e is VacantEntity);
                Assert.True(expression.GetValue().FractionValue.Sign > 0);

                var parenthesis = new FractionEngine(new ParenthesisSimpleArithmeticStatements()).GenerateStatement();
                // These settings may use only plus, minus and brackets.
                Assert.All(parenthesis.GetPolynomChain().OfType<Operation>(), o => Assert.Contains(o.operation, new[] { Constants.plus, Constants.minus, Constants.open, Constants.close }));

                var division = new FractionEngine(new DivMulSimpleArithmeticStatements()).GenerateStatement();
                // A numerator of 0 in the proper form means the division came out as a whole
                // number.
                Assert.Equal(0, division.GetValue().FractionValue.ToProper().Numerator);
            }
        }

        [Fact]
        public void GenerateStatement2FillsEveryOperandOfTheFractionExpression()
        {
            var statement = new FractionEngine(new AddSubFractionStatements()).GenerateStatement2();

            Assert.IsType<FractionExpressionEntity>(statement);
            // Four single fractions are expected as operands.
            Assert.Equal(4, statement.GetEntityChain().Count(e => e is FractionSingleEntity));
            Assert.True(statement.GetValue().IsCalulated);
        }

        [Fact]
        public void GenerateBeatifulDivBuildsAnExactDivision()
        {
            var engine = new FractionEngine(new DivMulSimpleArithmeticStatements());
            for (int i = 0; i < 50; i++)
            {
                var division = engine.GenerateBeatifulDiv(new FractionDivEntity());
                var chain = division.GetChain();
                // Chain items 1 and 3 are taken as the dividend and the divisor. A denominator of
                // 1 means the quotient is whole, and it must equal the value the entity reports.
                var quotient = Rational.Of((Fraction)chain[1].Data) / Rational.Of((Fraction)chain[3].Data);
                Assert.Equal(1, quotient.D);
                Assert.Equal(quotient, Rational.Of(division.GetValue().FractionValue));
            }
        }

        [Fact]
        public void SplitEngineFillsEachOperationToMakeTheTarget()
        {
            var engine = new FractionEngine(new MediumArithmeticStatements());
            foreach (var entity in new PEntity[] { new FractionAddEntity(), new FractionSubEntity(), new FractionMulEntity(), new FractionDivEntity(), new FractionAddMulsCompositeEntity() })
            {
                // Each entity is filled so that its value is 12. The composite entity is left
                // without a computed value.
                engine.SplitEngine(entity, 12);
                if (entity is FractionAddMulsCompositeEntity)
                {
                    Assert.False(entity.GetValue().IsCalulated);
                    continue;
                }
                Assert.Equal(new Rational(12, 1), Rational.Of(entity.GetValue().FractionValue));
            }
            var nested = new FractionAddEntity();
            // The second operand is replaced by a product, so SplitEngine must also fill the
            // nested entity to reach 20.
            nested.GetChain()[3].ReplaceWith(new FractionMulEntity());
            engine.SplitEngine(nested, 20);
            Assert.Equal(new Rational(20, 1), Rational.Of(nested.GetValue().FractionValue));
        }

        [Fact]
        public void EntitiesRenderTheBracketsTheirValueNeeds()
        {
            var product = new FractionMulEntity();
            var sum = new FractionAddEntity();
            sum.GetChain()[1].ReplaceWith(new FractionSingleEntity { Data = (Fraction)1 });
            sum.GetChain()[3].ReplaceWith(new FractionSingleEntity { Data = (Fraction)2 });
            // A sum placed as an operand of a product must be shown in brackets, and so must a
            // negative base.
            product.GetChain()[1].ReplaceWith(sum);
            product.GetChain()[3].ReplaceWith(new FractionSingleEntity { Data = (Fraction)3 });
            var power = new FractionPowerEntity(new FractionSingleEntity { Data = (Fraction)(-2) }, new FractionSingleEntity { Data = (Fraction)2 });

            Assert.Equal("(1 + 2) • 3", Plain(product.ToHTMLString(true)));
            Assert.Equal(new Rational(9, 1), Rational.Of(product.GetValue().FractionValue));
            Assert.Equal("(-2)^2", Plain(power.ToHTMLString(true)));
            Assert.Equal(new Rational(4, 1), Rational.Of(power.GetValue().FractionValue));
            // A fresh entity has no computed value yet and is still waiting to be initialized.
            Assert.False(new FractionAddEntity().GetValue().IsCalulated);
            Assert.True(new FractionAddEntity().HasPendingInitialize());
        }
    }
}
