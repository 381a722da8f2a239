/*
 * Defines two settings objects for decimal fraction exercises and two quizzes that consume them,
 * one quiz per settings class. Each quiz's GetQuestions builds a FractionEngine over its settings
 * and generates statements one at a time. Each statement is evaluated by a fresh Evaluator and
 * simplified. The rendered HTML and the JSON answer are stored in a StatementModel. Statements
 * whose evaluation throws are retried, until ten entries exist. The quizzes keep no state between
 * calls, so every GetQuestions call builds a new list from new random statements.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace PCLMath
{
    #region Add settings
    /// <summary>
    /// Settings for decimal add/subtract exercises: two members, no negatives, whole parts 1 to 50.
    /// </summary>
    public class AddSubDecimalFractions : IFractionQuizGenerationSettings
    {
        /// <summary>
        /// Null means these settings supply no separate exponent rules; the exponent settings
        /// classes return an instance here instead.
        /// </summary>
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public bool GetBeautifulDivision()
        {
            return false;
        }

        public int GetLowerBound()
        {
            return 0;
        }

        public int GetMaxDenominator()
        {
            // The add/subtract denominator limit is 101, against 1000 in the multiply/divide
            // settings below.
            return 101;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 99;
        }

        public int GetMaxWhole()
        {
            return 50;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            // The add/subtract weight is 1, while the multiply/divide settings return 3.
            return 1;
        }

        public int GetUpperBound()
        {
            // Int32.MaxValue leaves the upper bound effectively open.
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return true;
        }

        public int GetMinWhole()
        {
            return 1;
        }
    }
    #endregion

    #region Tests
    /// <summary>
    /// Quiz of ten decimal addition/subtraction exercises, each stored as HTML with its simplified
    /// answer as JSON.
    /// </summary>
    public class AddSubDecimalFractionsTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.AddSubDecimalFractionsTestDescription;
        }

        public string GetKey()
        {
            return this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> ret = new List<QuizInfrastructure.StatementModel>();

            // One engine serves all ten slots of a single call, retries included.
            var eng = new FractionEngine(new AddSubDecimalFractions());

            for (int i = 0; i < 10; i++)
            {
                // Both flags are false here, while the multiply/divide, properties and order
                // exponent quizzes pass true as the second argument.
                var statement = eng.GenerateStatement(false, false);

                Fraction fr;

                // A statement whose evaluation throws is discarded and the slot retried; this
                // loops as long as generation keeps failing.
                try
                {
                    var evaluator = new Evaluator();
                    // The simplified result, not the raw evaluation, is what later gets serialized
                    // as the answer.
                    fr = evaluator.EvaluateExpression(statement.GetPolynomChain()).Simplify();

                }
                catch
                {
                    // Decrementing before continue cancels the loop's increment, so the same slot
                    // is filled again and the list only grows on success.
                    i--;
                    continue;
                }

                // The template receives the height script as its first argument and the
                // statement's trimmed HTML as its second.
                string html = String.Format(Resource.StatementHTML, Resource.HeightScript, statement.ToHTMLString(true));

                // Only HTML and FractionAnswer carry data. The other text fields are empty
                // strings, and HideFraction is empty here, whereas several exponent quizzes set it
                // to "No".
                ret.Add(new QuizInfrastructure.StatementModel()
                { StatementText = "", Answer = "", Try = "", HTML = html, HTML2 = "", FractionAnswer = fr.ToJSON(), HideFraction = "" });
            }
            return ret;
        }

        public string GetTitle()
        {
            return Resource.AddSubDecimalFractionsTestTitle;
        }

        public string GetUniqueId()
        {
            // The prefix digit keeps this id distinct from the key, which is just the type name.
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {

            // The decimal quizzes share this image path.
            return "/Assets/frac.png";
        }

        public string GetHardness()
        {
            // Difficulty is a string of star characters: one star here, two for the
            // multiply/divide quiz.
            return "✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }

    #endregion

    #region MulDiv settings
    /// <summary>
    /// Decimal multiply/divide settings, with "beautiful division" switched on and a larger
    /// denominator limit.
    /// </summary>
    public class DivMulDecimalFractionsStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetMinWhole()
        {
            return 1;
        }

        public bool GetBeautifulDivision()
        {
            return true;
        }

        public int GetLowerBound()
        {
            return 1;
        }

        public int GetMaxDenominator()
        {
            return 1000;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 10;
        }

        public int GetMaxWhole()
        {
            return 100;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            // Weight 3 here, against 1 in the add/subtract settings.
            return 3;
        }

        public int GetUpperBound()
        {
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return true;
        }
    }
    #endregion

    #region

    /// <summary>
    /// Same generation loop as the add/subtract quiz, using the multiply/divide settings.
    /// </summary>
    public class DivMulDecimalFractionsTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.DivMulDecimalFractionsTestDescription;
        }

        public string GetKey()
        {
            return this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> ret = new List<QuizInfrastructure.StatementModel>();
            // The multiply/divide settings are the only difference from the add/subtract
            // generation loop.
            var eng = new FractionEngine(new DivMulDecimalFractionsStatements());

            for (int i = 0; i < 10; i++)
            {
                var statement = eng.GenerateStatement(false, false);

                Fraction fr;

                try
                {
                    var evaluator = new Evaluator();
                    fr = evaluator.EvaluateExpression(statement.GetPolynomChain()).Simplify();

                }
                catch
                {
                    // As in the add/subtract quiz, a throwing evaluation refills the same slot, so
                    // a run of failures extends the loop.
                    i--;
                    continue;
                }

                string html = String.Format(Resource.StatementHTML, Resource.HeightScript, statement.ToHTMLString(true));

                ret.Add(new QuizInfrastructure.StatementModel()
                { StatementText = "", Answer = "", Try = "", HTML = html, HTML2 = "", FractionAnswer = fr.ToJSON(), HideFraction = "" });
            }
            return ret;
        }

        public string GetTitle()
        {
            return Resource.DivMulDecimalFractionsTestTitle;
        }

        public string GetUniqueId()
        {
            // The prefix "2" separates this id from the add/subtract quiz's "1" prefix.
            return "2" + this.GetType().ToString();
        }

        public string GetImagePath()
        {

            return "/Assets/frac.png";
        }

        public string GetHardness()
        {
            // Two stars mark this quiz as harder than the add/subtract one.
            return "✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    #endregion
}
