/*
 * These tests run the app's tasks as a learner would, through StandInPlatform: tapping a topic by
 * its title, typing into a row's entry fields, pressing Check or New Set, and going back. Each
 * test reads the right answers from the StatementModel bound to each row and compares the
 * AnswerQuality the app sets after Check. Alerts are recorded in order and answered with the
 * accept flag. The platform sets process-wide state: its static current instance,
 * Device.PlatformServices, the DependencyService singletons and the synchronization context. For
 * that reason parallel test runs are turned off for the whole assembly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using Newtonsoft.Json;
using PCLMath;
using QMath.Console;
using QuizInfrastructure;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace QMath.Tests
{
    /// <summary>
    /// The app's jobs, driven through App and its pages on the stand-in platform as a learner
    /// would: taps, typing, presses, back.
    /// </summary>
    public class AppTests
    {
        readonly StandInPlatform platform;
        readonly List<AlertArguments> alerts = new List<AlertArguments>();
        /// <summary>
        /// This flag starts false, so every alert is declined until a test sets it. The alert
        /// callback reads it at the moment the alert is shown, not when the platform is built.
        /// </summary>
        bool accept;

        /// <summary>
        /// xUnit builds a new instance for each test, so each test starts its own App on the start
        /// page with an empty alert list.
        /// </summary>
        public AppTests()
        {
            platform = new StandInPlatform(alert =>
            {
                alerts.Add(alert);
                return accept;
            });
        }

        Page Page => platform.CurrentPage;

        /// <summary>
        /// The rows are read again on each use from the list of the page now shown, so after Open
        /// or New Set they reflect the new list.
        /// </summary>
        List<(Cell Header, Cell Row)> Rows => StandInPlatform.Rows(platform.List).ToList();

        /// <summary>
        /// Rows are numbered from 1. The cast to StatementModel holds only on a worksheet page; the
        /// start page binds SampleDataItem.
        /// </summary>
        StatementModel Row(int number) => (StatementModel)Rows[number - 1].Row.BindingContext;

        /// <summary>
        /// When no row has this title, FindIndex gives -1, so Tap receives 0 and ElementAt(-1)
        /// throws.
        /// </summary>
        void Open(string title) => platform.Tap(Rows.FindIndex(r => ((TextCell)r.Row).Text == title) + 1);

        [Fact]
        public void TheStartListsTheFourGroupsWithAllTheirTopicsByHardness()
        {
            // Distinct keeps each header at its first appearance, so the expected array also
            // checks the order of the groups.
            var headers = Rows.Select(r => ((TextCell)r.Header).Text).Distinct();
            var groups = new IQuizGroup[] { new ArithmeticTestGroup(), new SimpleEquationsTestGroup(), new ExponentiationTestGroup(), new FractionTestGroup() };

            Assert.Equal("Math Extreme GP", Page.Title);
            Assert.Equal(new[] { "Arithmetic", "Equations", "Exponentiation", "Fractions" }, headers);
            // The rows must follow the groups' quizzes in the same order, with the title as the
            // cell's Text and the hardness as its Detail.
            Assert.Equal(groups.SelectMany(g => g.GetQuizes()).Select(q => (q.GetTitle(), q.GetHardness())),
                Rows.Select(r => (((TextCell)r.Row).Text, ((TextCell)r.Row).Detail)));
            // Result blocks on the data source's task. Assert.Same demands the very object the
            // list is bound to, not an equal copy.
            Assert.All(Rows, r => Assert.Same(r.Row.BindingContext, QMath.Data.SampleDataSource.GetItemAsync(((QMath.Data.SampleDataItem)r.Row.BindingContext).UniqueId).Result));
        }

        [Fact]
        public void TappingATopicOpensItsWorksheet()
        {
            Open("Adding and subtracting fractions");

            Assert.IsType<ItemDetailPage>(Page);
            Assert.Equal("Adding and subtracting fractions", Page.Title);
            Assert.Contains(StandInPlatform.Visible(Page).OfType<Label>(), l => l.Text == "Evaluate each expression.");
            Assert.Equal(10, Rows.Count);
            var web = StandInPlatform.Visible(Rows[0].Row).OfType<WebView>().Single();
            Assert.Equal(Row(1).HTML, ((HtmlWebViewSource)web.Source).Html);
            Assert.Equal(new[] { "whole", "numerator", "denominator" }, platform.Fields(1).Select(f => f.Placeholder));
            Assert.Contains(StandInPlatform.Visible(Page).OfType<Button>(), b => b.Text == "Check");
            Assert.Equal("New Set", Assert.Single(Page.ToolbarItems).Text);
        }

        [Fact]
        public void CheckMarksARightAnswerVAndAWrongOrBlankOneX()
        {
            Open("Addition and subtraction");
            var right = Rational.OfJson(Row(1).FractionAnswer);
            // Adding 1 makes the value differ from the stored answer, so row 2 must be marked X.
            // Row 3 stays blank and must be marked X too.
            var wrong = Rational.OfJson(Row(2).FractionAnswer) + 1;

            platform.Type(1, 1, right.ToString());
            platform.Type(2, 1, wrong.ToString());
            platform.Press("Check");

            Assert.Equal(new[] { "V", "X", "X" }, new[] { Row(1), Row(2), Row(3) }.Select(r => r.AnswerQuality));
        }

        [Fact]
        public void CheckAcceptsANegativeDecimalAnswer()
        {
            Open("Powers");
            // Both rows get one stored answer, and the test expects it to match -2.5. The point
            // form and the comma form must then both be accepted.
            Row(1).FractionAnswer = Row(2).FractionAnswer = new Fraction(-1, 2, 1, 2).ToJSON();

            platform.Type(1, 1, "-2.5");
            platform.Type(2, 1, "-2,5");
            platform.Press("Check");

            Assert.Equal(new[] { "V", "V" }, new[] { Row(1), Row(2) }.Select(r => r.AnswerQuality));
        }

        [Theory]
        [InlineData("Adding and subtracting decimals", "point")]
        [InlineData("Multiplying and dividing decimals", "comma")]
        [InlineData("Adding and subtracting fractions", "fraction")]
        [InlineData("Fraction expressions", "mixed")]
        [InlineData("Quadratic equations", "roots")]
        [InlineData("Quadratic equations with fractions", "roots")]
        [InlineData("Linear equations", "x")]
        public void CheckAcceptsEveryKindOfRightAnswer(string topic, string kind)
        {
            Open(topic);

            for (int number = 1; number <= Rows.Count; number++)
            {
                var row = Row(number);
                if (kind == "x")
                {
                    platform.Type(number, 1, row.Answer);
                }
                else if (kind == "roots")
                {
                    // The first field takes the second root. The other root goes to field 2 where
                    // the row has only two fields. Otherwise it goes to field 4, because the first
                    // root uses fields 1 to 3: whole, numerator and denominator.
                    var roots = JsonConvert.DeserializeObject<List<Fraction>>(row.MultiFracAnswer).Select(Rational.Of).ToList();
                    TypeMixed(number, 1, roots[1]);
                    TypeMixed(number, platform.Fields(number).Count == 2 ? 2 : 4, roots[0]);
                }
                else if (kind == "fraction")
                {
                    var answer = Rational.OfJson(row.FractionAnswer);
                    // The whole field is left blank, and the answer goes in as numerator and
                    // denominator, e.g. 5/6 as fields 2 and 3.
                    platform.Type(number, 2, answer.N.ToString());
                    platform.Type(number, 3, answer.D.ToString());
                }
                else if (kind == "mixed")
                {
                    TypeMixed(number, 1, Rational.OfJson(row.FractionAnswer));
                }
                else
                {
                    var answer = Rational.OfJson(row.FractionAnswer);
                    // Decimal division prints the value with a point in invariant culture: 7/4
                    // gives "1.75", typed as "1,75" for the comma kind.
                    var text = ((decimal)answer.N / (decimal)answer.D).ToString(System.Globalization.CultureInfo.InvariantCulture);
                    platform.Type(number, 1, kind == "comma" ? text.Replace('.', ',') : text);
                }
            }
            platform.Press("Check");

            Assert.All(Rows, r => Assert.Equal("V", ((StatementModel)r.Row.BindingContext).AnswerQuality));
        }

        /// <summary>
        /// Types a value into a whole field and, where it has them, the numerator and denominator
        /// fields after it: -2 2/3 as -2, 2, 3; -2/3 as numerator -2.
        /// </summary>
        void TypeMixed(int number, int field, Rational value)
        {
            // BigInteger.Divide truncates toward zero. For -8/3 the whole part is -2 and the rest
            // is |-8 - (-2·3)| = 2, so the fields get -2, 2 and 3. For -2/3 the whole part is 0,
            // so the whole field stays blank and the sign goes with the numerator -2.
            var whole = BigInteger.Divide(value.N, value.D);
            var rest = BigInteger.Abs(value.N - whole * value.D);
            // A whole-number value fills only the whole field, e.g. 6/3 as 2.
            if (rest.IsZero)
            {
                platform.Type(number, field, whole.ToString());
                return;
            }
            platform.Type(number, field, whole.IsZero ? "" : whole.ToString());
            platform.Type(number, field + 1, (whole.IsZero ? value.N : rest).ToString());
            platform.Type(number, field + 2, value.D.ToString());
        }

        [Fact]
        public void CheckMarksTwoRootsXUnlessBothAreRight()
        {
            Open("Quadratic equations");
            var roots = Enumerable.Range(1, 10).Select(n => JsonConvert.DeserializeObject<List<Fraction>>(Row(n).MultiFracAnswer).Select(Rational.Of).ToList()).ToList();
            // This is the first row, counted from 1, whose two roots differ. FindIndex gives -1
            // when every row has a double root, which makes twoRoots 0 and fails the assert.
            int twoRoots = roots.FindIndex(r => !r[0].Equals(r[1])) + 1;
            Assert.True(twoRoots > 0);

            // The same root goes into both fields, so only one of the two roots is right.
            platform.Type(twoRoots, 1, roots[twoRoots - 1][0].ToString());
            platform.Type(twoRoots, 2, roots[twoRoots - 1][0].ToString());
            platform.Press("Check");

            Assert.Equal("X", Row(twoRoots).AnswerQuality);
        }

        [Fact]
        public void NewSetAsksAndYesReplacesTheWorksheetWhileNoKeepsIt()
        {
            Open("Powers");
            var first = Row(1);

            // The accept flag is still false here, so the alert is declined and the worksheet
            // keeps the same StatementModel objects.
            platform.Press("New Set");
            Assert.Same(first, Row(1));
            var alert = Assert.Single(alerts);
            Assert.Equal(("Confirmation", "Do you want to generate new worksheet?", "Yes", "No"), (alert.Title, alert.Message, alert.Accept, alert.Cancel));

            accept = true;
            platform.Press("New Set");
            // After an accepted alert the rows are new objects, still ten of them. The list was
            // asked to scroll to the new first row, as recorded in LastScroll.
            Assert.NotSame(first, Row(1));
            Assert.Equal(10, Rows.Count);
            Assert.Same(Row(1), ((ITemplatedItemsListScrollToRequestedEventArgs)platform.LastScroll).Item);
        }

        [Fact]
        public void BackReturnsToTheTopicListFromWhereAnotherTopicOpens()
        {
            Open("Remainder");
            // From a worksheet the back press is handled, so Back reports true.
            Assert.True(platform.Back());

            Assert.IsType<GroupedItemsPage>(Page);
            Open("Least common multiple");
            Assert.Equal("Least common multiple", Page.Title);
            Assert.Contains(StandInPlatform.Visible(Page).OfType<Label>(), l => l.Text == "Find the least common multiple of each pair of numbers.");
        }

        [Fact]
        public void TranslateExtensionAndLocalizeReadTheAppResources()
        {
            // A known key gives its text and an unknown key gives the key itself. A missing key
            // gives an empty string, and no service provider is needed.
            Assert.Equal("New Set", new TranslateExtension { Text = "txtNewSet" }.ProvideValue(null));
            Assert.Equal("txtUnknown", new TranslateExtension { Text = "txtUnknown" }.ProvideValue(null));
            Assert.Equal("", new TranslateExtension().ProvideValue(null));
            Assert.Equal("Check", Localize.GetString("txtCheck", null));
        }
    }
}
