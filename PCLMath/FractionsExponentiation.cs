/*
 * Groups four exponent quizzes and defines the settings that drive them. Each quiz hands its
 * settings to a FractionEngine. Through GetExpSettings, those settings supply a second settings
 * object for exponents, an Exp02 or Exp03 class that itself returns null there. Each GetQuestions
 * generates, evaluates and renders statements, retrying any that throw or whose HTML repeats an
 * earlier one, until ten distinct questions exist. The group builds its quiz list once in its
 * constructor and returns that same list on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace PCLMath
{
    #region Groups
    /// <summary>
    /// Fixed set of exponent quizzes in display order; the group rejects adding further quizzes.
    /// </summary>
    public class ExponentiationTestGroup : QuizInfrastructure.IQuizGroup
    {
        private string _Id;
        /// <summary>
        /// Filled only by the constructor. GetQuizes hands out this instance itself, so changes a
        /// caller makes to it affect the group even though AddQuiz refuses additions.
        /// </summary>
        private List<QuizInfrastructure.IQuiz> _quizes;

        public ExponentiationTestGroup()
        {
            _quizes = new List<QuizInfrastructure.IQuiz>();
            // The group id is the full type name of this class.
            _Id = this.GetType().ToString();

            // Insertion order here is the order GetQuizes returns: simple, properties,
            // multiply/divide, then order of operations.
            _quizes.Add(new ExpSimpleArithmeticTest());
            _quizes.Add(new ExpPropsArithmeticTest());
            _quizes.Add(new ExpMulDivArithmeticTest());
            _quizes.Add(new ExpOrderArithmeticTest());
        }

        public string GetImagePath()
        {

            return "/Assets/exp.png";
        }

        public void AddQuiz(QuizInfrastructure.IQuiz quiz)
        {
            throw new NotSupportedException();
        }

        public string GetDescription()
        {
            return Resource.ExponentiationTestGroupDescription;
        }

        public List<QuizInfrastructure.IQuiz> GetQuizes()
        {
            // The same list object is returned on every call; no copy is made.
            return _quizes;
        }

        public string GetTitle()
        {
            return Resource.ExponentiationTestGroupTitle;
        }

        public string GetUniqueId()
        {
            return _Id;
        }

        public string GetHardness()
        {
            // The group's difficulty is three stars, matching its hardest quiz, the order of
            // operations test.
            return "✩✩✩";
        }
    }
    #endregion

    #region Unique Settings

    /// <summary>
    /// Settings for the exponent itself; a maximum numerator of 0 and small whole bounds keep
    /// exponents small whole numbers, and negatives are allowed.
    /// </summary>
    public class Exp02PlusMinusSimpleStatements : IFractionQuizGenerationSettings
    {
        public bool GetBeautifulDivision()
        {
            return false;
        }

        public int GetMinWhole()
        {
            return 0;
        }

        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetLowerBound()
        {
            return 9;
        }

        public int GetMaxDenominator()
        {
            return 10;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 0;
        }

        public int GetMaxWhole()
        {
            // Whole parts of at most 2, one less than the Exp03 classes allow.
            return 2;
        }

        /// <summary>
        /// Virtual so a subclass can change the sign rule, as Exp03PlusMinusSimpleStatements does
        /// for its own base class.
        /// </summary>
        public virtual bool GetNegativeAllowance()
        {
            return true;
        }

        public int GetOverallWeight()
        {
            // These exponent settings carry weight 0, unlike the quiz settings, which use 10 to
            // 13.
            return 0;
        }

        public int GetUpperBound()
        {
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }
    #endregion

    #region Exp03 settings
    /// <summary>
    /// Exponent settings with whole parts up to 3 and no negatives; the subclass below enables
    /// negatives.
    /// </summary>
    public class Exp03SimpleStatements : IFractionQuizGenerationSettings
    {
        public bool GetBeautifulDivision()
        {
            return false;
        }

        public int GetMinWhole()
        {
            return 0;
        }

        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetLowerBound()
        {
            return 9;
        }

        public int GetMaxDenominator()
        {
            return 10;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 0;
        }

        public int GetMaxWhole()
        {
            return 3;
        }

        /// <summary>
        /// Overridden below to return true; every other setting is inherited unchanged.
        /// </summary>
        public virtual bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 0;
        }

        public int GetUpperBound()
        {
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }

    /// <summary>
    /// Differs from Exp03SimpleStatements only in allowing negatives.
    /// </summary>
    public class Exp03PlusMinusSimpleStatements : Exp03SimpleStatements
    {
        public override bool GetNegativeAllowance()
        {
            return true;
        }
    }
    #endregion

    #region SimpleExp
    /// <summary>
    /// Base settings for simple exponent exercises; GetExpSettings provides the separate rules for
    /// generating exponents.
    /// </summary>
    public class ExpSimpleArithmeticStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            // A new settings object is created on each call. The simple quiz's exponents come from
            // the variant without negatives, although the bases here allow them.
            return new Exp03SimpleStatements();
        }

        public int GetMinWhole()
        {
            return 1;
        }

        public bool GetBeautifulDivision()
        {
            return false;
        }

        public int GetLowerBound()
        {
            return 9;
        }

        public int GetMaxDenominator()
        {
            return 10;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 0;
        }

        public int GetMaxWhole()
        {
            return 10;
        }

        public bool GetNegativeAllowance()
        {
            // Negatives are allowed for the main operands of the simple quiz. The multiply/divide,
            // properties and order settings return false.
            return true;
        }

        public int GetOverallWeight()
        {
            // Weight 10; the other three exponent settings use 11, 12 and 13.
            return 10;
        }

        public int GetUpperBound()
        {
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }


    /// <summary>
    /// Ten distinct simple exponent exercises.
    /// </summary>
    public class ExpSimpleArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.ExpSimpleArithmeticTestDescription;
        }

        public string GetKey()
        {
            // Exponent quiz keys carry an "Exp" prefix before the type name, unlike the decimal
            // quizzes, whose key is the bare type name.
            return "Exp" + this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> ret = new List<QuizInfrastructure.StatementModel>();

            // Only this quiz passes false as the second flag to GenerateStatement among the
            // exponent quizzes.
            var eng = new FractionEngine(new ExpSimpleArithmeticStatements());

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
                    // A throwing evaluation refills the same slot, so the loop runs as long as
                    // evaluation keeps failing.
                    i--;
                    continue;
                }

                // The HTML is built before the duplicate check because that check compares
                // rendered strings.
                var html = String.Format(Resource.StatementHTML, Resource.HeightScript, statement.ToHTMLString(true));

                // Identical rendered HTML is rejected and retried, so all ten questions differ;
                // with a small value range this can keep looping.
                if (ret.Any(it => it.HTML == html))
                {
                    i--;
                    continue;
                }

                ret.Add(new QuizInfrastructure.StatementModel()
                { StatementText = "", Answer = "", Try = "", HTML = html, HTML2 = "", FractionAnswer = fr.ToJSON(), HideFraction = "" });
            }
            return ret;
        }

        public string GetTitle()
        {
            return Resource.ExpSimpleArithmeticTestTitle;
        }

        public string GetUniqueId()
        {
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {

            return "/Assets/exp.png";
        }

        public string GetHardness()
        {
            return "✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }

    #endregion

    #region MulDiv

    /// <summary>
    /// Multiply/divide settings whose exponents come from the Exp03 variant that allows negatives,
    /// while the operands themselves may not be negative; the lower bound is 10 and the weight 11.
    /// </summary>
    public class ExpMulDivArithmeticStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            // Signed exponents here, with whole parts up to 3.
            return new Exp03PlusMinusSimpleStatements();
        }

        public int GetMinWhole()
        {
            return 1;
        }

        public bool GetBeautifulDivision()
        {
            return false;
        }

        public int GetLowerBound()
        {
            return 10;
        }

        public int GetMaxDenominator()
        {
            return 10;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 0;
        }

        public int GetMaxWhole()
        {
            return 10;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 11;
        }

        public int GetUpperBound()
        {
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }

    /// <summary>
    /// Exponent multiply/divide quiz; it asks the engine for a different statement form and marks
    /// answers with HideFraction "No".
    /// </summary>
    public class ExpMulDivArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.ExpMulDivArithmeticTestDescription;
        }

        public string GetKey()
        {
            return "Exp" + this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> ret = new List<QuizInfrastructure.StatementModel>();

            var eng = new FractionEngine(new ExpMulDivArithmeticStatements());

            for (int i = 0; i < 10; i++)
            {
                // The second flag is true here, as in the properties and order quizzes.
                var statement = eng.GenerateStatement(false, true);

                Fraction fr;

                try
                {
                    var evaluator = new Evaluator();
                    fr = evaluator.EvaluateExpression(statement.GetPolynomChain()).Simplify();

                }
                catch
                {
                    i--;
                    continue;
                }

                string html = String.Format(Resource.StatementHTML, Resource.HeightScript, statement.ToHTMLString(true));

                // Duplicates are detected by ordinal comparison of the rendered HTML. Two
                // different statements with the same answer are both kept, and only identical
                // markup is retried.
                if (ret.Any(it => it.HTML == html))
                {
                    i--;
                    continue;
                }

                // HideFraction is set to "No" for this quiz's answers, where the simple exponent
                // quiz leaves it empty.
                ret.Add(new QuizInfrastructure.StatementModel()
                { StatementText = "", Answer = "", Try = "", HTML = html, HTML2 = "", FractionAnswer = fr.ToJSON(), HideFraction = "No" });
            }
            return ret;
        }

        public string GetTitle()
        {
            return Resource.ExpMulDivArithmeticTestTitle;
        }

        /// <summary>
        /// Identical to the simple quiz's id scheme; only the type name tells the two apart.
        /// </summary>
        public string GetUniqueId()
        {
            // Shares the prefix "1" with the simple exponent quiz, so ids stay distinct only
            // through the type name.
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {

            return "/Assets/exp.png";
        }

        public string GetHardness()
        {
            // Two stars, the same as the properties quiz.
            return "✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    #endregion

    #region Props

    /// <summary>
    /// Exponent-properties settings, differing from multiply/divide mainly in lower bound and
    /// weight.
    /// </summary>
    public class ExpPropsArithmeticStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            // Like multiply/divide, exponents come from the Exp03 variant with negatives allowed.
            return new Exp03PlusMinusSimpleStatements();
        }

        public int GetMinWhole()
        {
            return 1;
        }

        public bool GetBeautifulDivision()
        {
            return false;
        }

        public int GetLowerBound()
        {
            // The lower bound is 11, one above the multiply/divide settings.
            return 11;
        }

        public int GetMaxDenominator()
        {
            return 10;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 0;
        }

        public int GetMaxWhole()
        {
            return 10;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            // The weight is 12, one above multiply/divide and one below order of operations.
            return 12;
        }

        public int GetUpperBound()
        {
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }

    /// <summary>
    /// Power of a power quiz: the weight of its settings picks FractionExpPowerEntity, (a^b)^c.
    /// </summary>
    public class ExpPropsArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.ExpPropsArithmeticTestDescription;
        }

        public string GetKey()
        {
            return "Exp" + this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> ret = new List<QuizInfrastructure.StatementModel>();

            var eng = new FractionEngine(new ExpPropsArithmeticStatements());

            for (int i = 0; i < 10; i++)
            {
                // The loop matches the multiply/divide quiz and differs only in the settings
                // passed to the engine.
                var statement = eng.GenerateStatement(false, true);

                Fraction fr;

                try
                {
                    var evaluator = new Evaluator();
                    fr = evaluator.EvaluateExpression(statement.GetPolynomChain()).Simplify();

                }
                catch
                {
                    i--;
                    continue;
                }

                string html = String.Format(Resource.StatementHTML, Resource.HeightScript, statement.ToHTMLString(true));

                // Rejected duplicates refill the same slot. A narrow value range therefore makes
                // retries more frequent.
                if (ret.Any(it => it.HTML == html))
                {
                    i--;
                    continue;
                }

                // Answers are marked with HideFraction "No", as in the other quizzes that pass
                // true to GenerateStatement.
                ret.Add(new QuizInfrastructure.StatementModel()
                { StatementText = "", Answer = "", Try = "", HTML = html, HTML2 = "", FractionAnswer = fr.ToJSON(), HideFraction = "No" });
            }
            return ret;
        }

        public string GetTitle()
        {
            return Resource.ExpPropsArithmeticTestTitle;
        }

        public string GetUniqueId()
        {
            // This quiz also uses the "1" prefix, so its id differs from the other exponent
            // quizzes only by type name.
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {

            return "/Assets/exp.png";
        }

        public string GetHardness()
        {
            return "✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    #endregion

    #region Order

    /// <summary>
    /// Order-of-operations settings: weight 13 over a lower bound of 12 picks
    /// FractionExpArithmeticCompositeEntity, with exponents from 0 to 2 of either sign.
    /// </summary>
    public class ExpOrderArithmeticStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            // This quiz's exponents come from the Exp02 settings instead of an Exp03 class.
            return new Exp02PlusMinusSimpleStatements();
        }

        public int GetMinWhole()
        {
            return 1;
        }

        public bool GetBeautifulDivision()
        {
            return false;
        }

        public int GetLowerBound()
        {
            return 12;
        }

        public int GetMaxDenominator()
        {
            return 10;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 0;
        }

        public int GetMaxWhole()
        {
            return 10;
        }

        public bool GetNegativeAllowance()
        {
            // Negatives are off for the operands; only the exponent settings allow them.
            return false;
        }

        public int GetOverallWeight()
        {
            return 13;
        }

        public int GetUpperBound()
        {
            return Int32.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }

    /// <summary>
    /// Order of operations quiz: a sum or difference of products and quotients of powers.
    /// </summary>
    public class ExpOrderArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.ExpOrderArithmeticTestDescription;
        }

        public string GetKey()
        {
            return "Exp" + this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> ret = new List<QuizInfrastructure.StatementModel>();

            var eng = new FractionEngine(new ExpOrderArithmeticStatements());

            for (int i = 0; i < 10; i++)
            {
                // The second flag is true, as for the multiply/divide and properties quizzes.
                var statement = eng.GenerateStatement(false, true);

                Fraction fr;

                try
                {
                    var evaluator = new Evaluator();
                    fr = evaluator.EvaluateExpression(statement.GetPolynomChain()).Simplify();

                }
                catch
                {
                    // A throwing statement is discarded and the same slot regenerated.
                    i--;
                    continue;
                }

                string html = String.Format(Resource.StatementHTML, Resource.HeightScript, statement.ToHTMLString(true));

                // Repeated HTML is discarded the same way, so all ten returned questions render
                // differently.
                if (ret.Any(it => it.HTML == html))
                {
                    i--;
                    continue;
                }

                ret.Add(new QuizInfrastructure.StatementModel()
                { StatementText = "", Answer = "", Try = "", HTML = html, HTML2 = "", FractionAnswer = fr.ToJSON(), HideFraction = "No" });
            }
            return ret;
        }

        public string GetTitle()
        {
            return Resource.ExpOrderArithmeticTestTitle;
        }

        public string GetUniqueId()
        {
            // The "1" prefix is shared with the other exponent quizzes and the decimal
            // add/subtract quiz.
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {

            return "/Assets/exp.png";
        }

        public string GetHardness()
        {
            // Three stars, the highest difficulty in this group and the same as the group itself.
            return "✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    #endregion
}
