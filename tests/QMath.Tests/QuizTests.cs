/*
 * Checks the rows each quiz generates against an independent computation. Every statement the
 * learner sees is recomputed, by Shown in most cases and from its first two numbers for GCD, LCM
 * and remainder quizzes, and then compared with the stored answer. The theory data come from the
 * four groups in Groups plus three quizzes listed on their own. Further facts pin each group's
 * exact quiz list and order, what AddQuiz does, and the entity types the exponent statement
 * engines build.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using PCLMath;
using QuizInfrastructure;
using Xunit;

namespace QMath.Tests
{
    public class QuizTests
    {
        /// <summary>
        /// These are shared static instances, and the list checks index them in this order: 0
        /// arithmetic, 1 fractions, 2 exponents, 3 equations.
        /// </summary>
        static readonly IQuizGroup[] Groups =
        {
            new ArithmeticTestGroup(), new FractionTestGroup(), new ExponentiationTestGroup(), new SimpleEquationsTestGroup()
        };

        /// <summary>
        /// Each quiz is wrapped in a one-element object[] because MemberData passes each array as
        /// the theory's argument list.
        /// </summary>
        public static IEnumerable<object[]> Quizzes() =>
            Groups.SelectMany(g => g.GetQuizes())
                .Concat(new IQuiz[] { new MediumArithmeticTest(), new HeavyParenthesisWithDivMulArithmeticTest(), new ComplexExpressionFractionEquationTest() })
                .Select(q => new object[] { q });

        [Theory]
        [MemberData(nameof(Quizzes))]
        public void EveryQuizStoresTheRightAnswerForTheStatementItShows(IQuiz quiz)
        {
            var rows = quiz.GetQuestions();

            Assert.NotEmpty(rows);
            foreach (var row in rows)
            {
                // The plain statement text is used when present; otherwise the HTML goes through
                // Plain.
                var shown = string.IsNullOrEmpty(row.StatementText) ? QMath.Console.Program.Plain(row.HTML) : row.StatementText;
                // Collects every digit run in order, ignoring signs and decimal points; only the
                // GCD, LCM and remainder cases use these, and they read the first two.
                var numbers = Regex.Matches(shown, @"\d+").Select(m => BigInteger.Parse(m.Value)).ToList();
                switch (quiz)
                {
                    case GCDArithmeticTest _:
                        Assert.Equal(new Rational(BigInteger.GreatestCommonDivisor(numbers[0], numbers[1]), 1), Rational.OfJson(row.FractionAnswer));
                        break;
                    case LCMArithmeticTest _:
                        // LCM is a•b/gcd: for 4 and 6 that is 24/2 = 12.
                        Assert.Equal(new Rational(numbers[0] * numbers[1] / BigInteger.GreatestCommonDivisor(numbers[0], numbers[1]), 1), Rational.OfJson(row.FractionAnswer));
                        break;
                    case RemainderDivArithmeticTest _:
                        // The shape check makes sure the two numbers read are the dividend and the
                        // divisor, so 17 ÷ 5 expects 2.
                        Assert.Matches(@"^\d+ ÷ \d+$", shown);
                        Assert.Equal(new Rational(numbers[0] % numbers[1], 1), Rational.OfJson(row.FractionAnswer));
                        break;
                    default:
                        foreach (var answer in Answers(row))
                        {
                            // A statement containing = is an equation in x, so each answer must
                            // make both sides equal; otherwise the statement's value must equal
                            // the answer. The failure message names the quiz key, the text and the
                            // answer.
                            Assert.True(shown.Contains("=") ? Shown.Holds(shown, answer) : Shown.Value(shown).Equals(answer), $"{quiz.GetKey()}: {shown} with {answer}");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Answer text is parsed like a statement; failing that, the first fraction in
        /// FractionAnswer is used; failing that, every fraction in MultiFracAnswer, so each answer
        /// of a multi-answer equation is checked.
        /// </summary>
        static IEnumerable<Rational> Answers(StatementModel row) =>
            !string.IsNullOrEmpty(row.Answer) ? new[] { Shown.Value(row.Answer) } :
            !string.IsNullOrEmpty(row.FractionAnswer) ? new[] { Rational.OfJson(row.FractionAnswer) } :
            JsonConvert.DeserializeObject<List<Fraction>>(row.MultiFracAnswer).Select(Rational.Of);

        [Fact]
        public void GroupsListTheirQuizzesAndAddQuizAddsWhereTheGroupKeepsAList()
        {
            // Pins the exact names and order of each shared group's quizzes.
            Assert.Equal(new[] { "AddSubSimpleArithmeticTest", "DivMulSimpleArithmeticTest", "ParenthesisSimpleArithmeticTest", "HeavyParenthesisSimpleArithmeticTest", "HeavyAddSubSimpleArithmeticTest", "HeavyDivMulSimpleArithmeticTest", "EasyParenthesisWithCompositesArithmeticTest", "RemainderDivArithmeticTest", "GCDArithmeticTest", "LCMArithmeticTest" },
                Groups[0].GetQuizes().Select(q => q.GetType().Name));
            Assert.Equal(new[] { "AddSubFractionTest", "DivMulFractionTest", "ExpressionFractionTest", "ComplexExpressionFractionTest", "AddSubDecimalFractionsTest", "DivMulDecimalFractionsTest" },
                Groups[1].GetQuizes().Select(q => q.GetType().Name));
            Assert.Equal(new[] { "ExpSimpleArithmeticTest", "ExpPropsArithmeticTest", "ExpMulDivArithmeticTest", "ExpOrderArithmeticTest" },
                Groups[2].GetQuizes().Select(q => q.GetType().Name));
            Assert.Equal(new[] { "ArithmeticSimpleEquationTest", "ArithmeticAdvancedEquationTest", "AddSubFractionEquationTest", "DivMulFractionEquationTest", "ExpressionFractionEquationTest", "QuadraTest", "QuadraFracTest" },
                Groups[3].GetQuizes().Select(q => q.GetType().Name));

            // New group instances are used here, so the shared Groups get no AddQuiz calls; each
            // of these groups must put the added quiz last.
            foreach (var group in new IQuizGroup[] { new ArithmeticTestGroup(), new FractionTestGroup(), new SimpleEquationsTestGroup() })
            {
                var quiz = new MediumArithmeticTest();
                group.AddQuiz(quiz);
                Assert.Same(quiz, group.GetQuizes().Last());
            }
            // The exponent group must refuse AddQuiz with exactly NotSupportedException.
            Assert.Throws<System.NotSupportedException>(() => new ExponentiationTestGroup().AddQuiz(new MediumArithmeticTest()));
        }

        [Fact]
        public void TheNewExponentQuizzesBuildTheirEntities()
        {
            var props = new FractionEngine(new ExpPropsArithmeticStatements()).GenerateStatement(false, true);
            var order = new FractionEngine(new ExpOrderArithmeticStatements()).GenerateStatement(false, true);

            Assert.IsType<FractionExpPowerEntity>(props);
            Assert.IsType<FractionExpArithmeticCompositeEntity>(order);
            var rows = new ExpOrderArithmeticTest().GetQuestions();
            // ExpOrderArithmeticTest must yield ten distinct statements, and every row must have
            // HideFraction set to "No".
            Assert.Equal(10, rows.Select(r => r.HTML).Distinct().Count());
            Assert.All(rows, r => Assert.Equal("No", r.HideFraction));
        }
    }
}
