/*
 * These tests check the equation generators by their results, not by their exact output.
 * SimpleEngine's linear equations must hold at the stored x and fail at x+1, checked both on the
 * built sides and on the printed text through Shown.Holds. Member arithmetic must merge like terms
 * and keep X terms apart from numbers. The roots reported by QuadraticEquationEngine are put into
 * every X slot, and the polynomial chain must then evaluate to zero.
 */
using System.Collections.Generic;
using System.Linq;
using PCLMath;
using Xunit;
using static QMath.Console.Program;

namespace QMath.Tests
{
    public class EquationTests
    {
        /// <summary>
        /// Each settings object is a separate theory case, so a failure names the settings in use.
        /// </summary>
        public static IEnumerable<object[]> LinearSettings() => new[] { new object[] { new SimpleSettings() }, new object[] { new GeneralSettings() } };

        [Theory]
        [MemberData(nameof(LinearSettings))]
        public void SimpleEngineMakesBothSidesEqualAtTheStoredX(IGeneralSettings settings)
        {
            var engine = new SimpleEngine();
            for (int i = 0; i < 100; i++)
            {
                var equation = engine.GenerateEq(settings);

                Assert.Equal(equation.Left.AbsoluteCalculate().Value, equation.Right.AbsoluteCalculate().Value);
                // The printed equation is checked at x and at x+1, so a statement that holds for
                // any x fails. On failure the ToStringDebug form is shown.
                Assert.True(Shown.Holds(equation.ToString(), (long)equation.variable), equation.ToStringDebug());
                Assert.False(Shown.Holds(equation.ToString(), (long)equation.variable + 1), equation.ToStringDebug());
                Assert.Contains(equation.Left.Body.Concat(equation.Right.Body), m => m is Member member && member.isVariable);
            }
        }

        [Fact]
        public void MembersCombineLikeTermsAndKeepXApartFromNumbers()
        {
            // For an X member, Value is the number X stands for. So 5•X+7 calculates to 5·2 + 7 =
            // 17.
            var fiveX = new Member { Factor = 5, isVariable = true, Value = 2 };
            var twoX = new Member { Factor = 2, isVariable = true, Value = 2 };
            var seven = new Member { Factor = 1, Value = 7 };

            var difference = Assert.IsType<Member>(Assert.Single((fiveX - twoX).Body));
            Assert.Equal((3.0, true), (difference.Factor, difference.isVariable));
            // Two numbers fold into a single member: 7 - 2 leaves one member worth 5.
            Assert.Equal(5, Assert.IsType<Member>(Assert.Single((seven - new Member { Factor = 1, Value = 2 }).Body)).Value);
            var mixed = fiveX + seven;
            Assert.Equal("5•X+7", mixed.ToString());
            Assert.Equal(17, mixed.AbsoluteCalculate().Value);
            Assert.Equal("5•X+7=17", new Equation(mixed, (seven + new Member { Factor = 1, Value = 10 })).ToString());
        }

        public static IEnumerable<object[]> QuadraticSettings() => new[]
        {
            new object[] { new SimpleQuadraEqStatements(), true }, new object[] { new QuadraFractionEqStatements(), false }
        };

        [Theory]
        [MemberData(nameof(QuadraticSettings))]
        public void QuadraticRootsMakeTheEntityZero(IFractionQuizGenerationSettings settings, bool reduce)
        {
            var engine = new QuadraticEquationEngine(settings);
            for (int i = 0; i < 200; i++)
            {
                var entity = engine.GenerateStatement(reduce);
                // The X slots are collected once. Each root is then written into all of them
                // before the chain is evaluated.
                var xs = entity.GetEntityChain().Where(e => e.Data is Fraction f && f.IsVariable).ToList();

                Assert.Equal(2, entity.Answers.Count);
                if (reduce)
                {
                    // With reduce set, the statement is expected to begin with a power entity.
                    Assert.IsType<FractionPowerEntity>(entity.GetChain()[0]);
                }
                foreach (var root in entity.Answers)
                {
                    xs.ForEach(x => x.Data = root);
                    // The failure message gives the statement as plain text and the root that
                    // failed.
                    Assert.True(new Evaluator().EvaluateExpression(entity.GetPolynomChain()).EqualsTo(0), Plain(entity.ToHTMLString(true)) + " at " + root);
                }
            }
        }
    }
}
