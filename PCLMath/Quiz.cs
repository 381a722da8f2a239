/*
 * Builds batches of math questions: arithmetic, fraction equations, quadratic equations, greatest
 * common divisor, least common multiple and remainder. Two group classes fill their quiz lists in
 * their constructors. Each quiz's GetQuestions makes a fresh batch of StatementModel objects from
 * a generation engine or from Infra's random fractions, and several of the generators are
 * configured by IFractionQuizGenerationSettings classes. Most quizzes render the statement into
 * Resource.StatementHTML with Resource.HeightScript and store the answer as JSON. Many loops
 * reject a bad candidate by decrementing the loop counter and continuing, so they stop only once
 * the target count of statements has been accepted.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace PCLMath
{
    #region Arithmetic test groups

    /// <summary>
    /// Groups the arithmetic quizzes; the constructor adds them in a fixed order, and GetQuizes
    /// returns that same list.
    /// </summary>
    public class ArithmeticTestGroup : QuizInfrastructure.IQuizGroup
    {
        /// <summary>
        /// Set once in the constructor to the runtime type name and returned unchanged by
        /// GetUniqueId; it stays null only if it is read before construction finishes.
        /// </summary>
        private string _Id = null;

        /// <summary>
        /// Kept in insertion order, so the order of the constructor's Add calls is the order
        /// callers see.
        /// </summary>
        private List<QuizInfrastructure.IQuiz> _quizes;

        public ArithmeticTestGroup()
        {
            _quizes = new List<QuizInfrastructure.IQuiz>();

            // ToString on a Type gives the full type name with its namespace, for example
            // "PCLMath.ArithmeticTestGroup", so a subclass would get its own id.
            _Id = this.GetType().ToString();
            _quizes.Add(new AddSubSimpleArithmeticTest());
            _quizes.Add(new DivMulSimpleArithmeticTest());
            _quizes.Add(new ParenthesisSimpleArithmeticTest());

            _quizes.Add(new HeavyParenthesisSimpleArithmeticTest());
            _quizes.Add(new HeavyAddSubSimpleArithmeticTest());
            _quizes.Add(new HeavyDivMulSimpleArithmeticTest());


            _quizes.Add(new EasyParenthesisWithCompositesArithmeticTest());

            _quizes.Add(new RemainderDivArithmeticTest());
            _quizes.Add(new GCDArithmeticTest());
            _quizes.Add(new LCMArithmeticTest());
        }

        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }

        /// <summary>
        /// The quiz set is filled at construction; a quiz added here goes to the end of the list.
        /// </summary>
        public void AddQuiz(QuizInfrastructure.IQuiz quiz)
        {
            _quizes.Add(quiz);
        }


        public string GetDescription()
        {
            return Resource.ArithmeticTestGroupDescription;
        }


        /// <summary>
        /// Returns the internal list itself, not a copy; a caller that adds or removes items
        /// changes the group's own quiz set.
        /// </summary>
        public List<QuizInfrastructure.IQuiz> GetQuizes()
        {
            return _quizes;
        }

        public string GetTitle()
        {
            return Resource.ArithmeticTestGroupTitle;
        }


        public string GetUniqueId()
        {
            return _Id;
        }

        public string GetHardness()
        {
            // Hardness is a string of star characters; across this file it runs from one star to
            // five, and one star is the lowest.
            return "✩";
        }
    }

    #endregion

    #region Fraction equation test groups

    /// <summary>
    /// Builds ten solve-for-x fraction equations. The engine produces an expression, which is
    /// evaluated to a nonzero value that becomes the right-hand side. One single fraction inside
    /// the expression is then marked as the unknown, and its value is the expected answer.
    /// </summary>
    public class AddSubFractionEquationTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.AddSubFractionEquationTestDescription;
        }

        public string GetKey()
        {
            // The key is a fixed literal, separate from GetUniqueId, which is built from the type
            // name.
            return "SuperSimpleFractionEquations";
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            var engine = new FractionEngine(new AddSubFractionEquationStatements());
            // A rejected candidate decrements i before continue, so exactly ten statements are
            // returned; the loop has no cap on the number of attempts.
            for (int i = 0; i < 10; i++)
            {
                var entity = engine.GenerateStatement();
                {
                    Fraction answer;

                    try
                    {
                        // The whole polynomial chain is evaluated before any fraction is marked as
                        // the variable, so the right-hand side is the true value of the expression
                        // with every fraction known.
                        answer = new Evaluator().EvaluateExpression(entity.GetPolynomChain()).Simplify();
                        // A candidate whose value simplifies to zero is discarded and regenerated,
                        // so the shown right-hand side is never 0.
                        if (answer.EqualsTo(0))
                        {
                            i--;
                            continue;
                        }
                    }
                    catch
                    {
                        // Any exception thrown while evaluating or simplifying discards this
                        // candidate and retries it, the same way a zero result does.
                        i--;
                        continue;
                    }

                    // Only FractionSingleEntity items can become the unknown. Next(0, Count) has
                    // an exclusive upper bound, so the index stays inside the list as long as the
                    // chain holds at least one such entity.
                    var fracs = entity.GetEntityChain().FindAll((p) => p is FractionSingleEntity);
                    var variable = fracs[Infra.rnd.Next(0, fracs.Count)].Data as Fraction;
                    // The flag is set after the answer was computed and before ToHTMLString runs,
                    // so only the rendering step can see it, not the evaluation.
                    variable.IsVariable = true;

                    // The statement text is the rendered expression, then the equals-sign
                    // template, then the computed value; the two booleans passed to ToHTMLString
                    // are chosen per side.
                    string s = entity.ToHTMLString(true) + Resource.EqualsSignTemplate + answer.ToHTMLString(false);
                    // StatementHTML is a format string that takes HeightScript as argument 0 and
                    // the statement body as argument 1.
                    string HTML = string.Format(Resource.StatementHTML, Resource.HeightScript, s);

                    // FractionAnswer holds the JSON of the fraction picked as the unknown, not the
                    // computed right-hand side; the plain-text fields are left empty.
                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = HTML,
                        HTML2 = "",
                        FractionAnswer = variable.ToJSON()
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.AddSubFractionEquationTestTitle;
        }


        public string GetUniqueId()
        {
            // The "1" prefix is shared with several other quizzes, but their type names differ, so
            // the ids stay distinct.
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetHardness()
        {
            return "✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    /// <summary>
    /// Follows the same generate, evaluate, reject-zero, pick-unknown path as
    /// AddSubFractionEquationTest, but the engine is configured with
    /// DivMulFractionEquationStatements.
    /// </summary>
    public class DivMulFractionEquationTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.DivMulFractionEquationTestDescription;
        }

        public string GetKey()
        {
            return "DivMulFractionEquations";
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            var engine = new FractionEngine(new DivMulFractionEquationStatements());
            for (int i = 0; i < 10; i++)
            {
                var entity = engine.GenerateStatement();
                {
                    Fraction answer;

                    try
                    {
                        answer = new Evaluator().EvaluateExpression(entity.GetPolynomChain()).Simplify();
                        if (answer.EqualsTo(0))
                        {
                            i--;
                            continue;
                        }
                    }
                    catch
                    {
                        i--;
                        continue;
                    }

                    var fracs = entity.GetEntityChain().FindAll((p) => p is FractionSingleEntity);
                    var variable = fracs[Infra.rnd.Next(0, fracs.Count)].Data as Fraction;
                    variable.IsVariable = true;

                    string s = entity.ToHTMLString(true) + Resource.EqualsSignTemplate + answer.ToHTMLString(false);
                    string HTML = string.Format(Resource.StatementHTML, Resource.HeightScript, s);

                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = HTML,
                        HTML2 = "",
                        FractionAnswer = variable.ToJSON()
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.DivMulFractionEquationTestTitle;
        }


        public string GetUniqueId()
        {
            // The prefix "2" plus the type name forms the unique id.
            return "2" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetHardness()
        {
            return "✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    /// <summary>
    /// Produces three solve-for-x statements from ExpressionFractionStatements. It uses the same
    /// pipeline as the other fraction-equation quizzes, and also retries when the engine returns no
    /// statement.
    /// </summary>
    public class ExpressionFractionEquationTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.ExpressionFractionEquationTestDescription;
        }

        public string GetKey()
        {
            // The key is the runtime type name, the same text GetUniqueId uses after its "3"
            // prefix.
            return this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            var engine = new FractionEngine(new ExpressionFractionStatements());
            for (int i = 0; i < 3; i++)
            {
                var entity = engine.GenerateStatement();
                // A null from GenerateStatement counts as a failed attempt: i is stepped back and
                // a new statement is requested.
                if (entity == null)
                {
                    i--;
                    continue;
                }

                {
                    Fraction answer;

                    try
                    {
                        answer = new Evaluator().EvaluateExpression(entity.GetPolynomChain()).Simplify();
                        if (answer.EqualsTo(0))
                        {
                            i--;
                            continue;
                        }
                    }
                    catch
                    {
                        i--;
                        continue;
                    }

                    var fracs = entity.GetEntityChain().FindAll((p) => p is FractionSingleEntity);
                    var variable = fracs[Infra.rnd.Next(0, fracs.Count)].Data as Fraction;
                    variable.IsVariable = true;

                    string s = entity.ToHTMLString(true) + Resource.EqualsSignTemplate + answer.ToHTMLString(false);
                    string HTML = string.Format(Resource.StatementHTML, Resource.HeightScript, s);

                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = HTML,
                        HTML2 = "",
                        FractionAnswer = variable.ToJSON()
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.ExpressionFractionEquationTestTitle;
        }


        public string GetUniqueId()
        {
            return "3" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetHardness()
        {
            return "✩✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    /// <summary>
    /// Produces four evaluate-the-expression items. The answer is the value of the whole
    /// expression, not a marked fraction, and the statement is rendered twice, into HTML and HTML2.
    /// </summary>
    public class ComplexExpressionFractionEquationTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            // The description and title are literal English strings, while the neighbouring
            // quizzes read theirs from Resource.
            return "Complex fraction expressions equations";
        }

        public string GetKey()
        {
            return "ComplexExpressionFractionsEquations";
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            var engine = new FractionEngine(new ComplexExpressionFractionStatements());
            for (int i = 0; i < 4; i++)
            {
                var entity = engine.GenerateStatement();
                if (entity == null)
                {
                    i--;
                    continue;
                }

                {
                    Fraction answer;

                    try
                    {
                        // Unlike the equation quizzes, a zero value is accepted here; only an
                        // exception during evaluation causes a retry.
                        answer = new Evaluator().EvaluateExpression(entity.GetPolynomChain()).Simplify();
                    }
                    catch
                    {
                        i--;
                        continue;
                    }

                    string html = string.Format(Resource.StatementHTML, Resource.HeightScript, entity.ToHTMLString(true));
                    // HTML2 comes from ToHTMLString2 with false, a second rendering of the same
                    // entity that is stored alongside the first.
                    string html2 = string.Format(Resource.StatementHTML, Resource.HeightScript, entity.ToHTMLString2(false));

                    // FractionAnswer is the simplified value of the expression, serialized with
                    // ToJSON.
                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = html,
                        HTML2 = html2,
                        FractionAnswer = answer.ToJSON()
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {

            return "Complex expressions";
        }


        public string GetUniqueId()
        {
            // Uses the same "3" prefix as ExpressionFractionEquationTest; the type names differ,
            // so the ids still differ.
            return "3" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetHardness()
        {
            return "✩✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    /// <summary>
    /// Produces ten integer equations from SimpleEngine with GeneralSettings; the statement and
    /// answer are plain text rather than HTML.
    /// </summary>
    public class ArithmeticAdvancedEquationTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.ArithmeticAdvancedEquationTestDescription;
        }

        public string  GetKey()
        {
            return "AdvancedEquation";
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> result = new List<QuizInfrastructure.StatementModel>();
            // One engine instance serves all ten equations, while a new settings object is created
            // for each call.
            SimpleEngine se = new SimpleEngine();
            for (int i = 0; i < 10; i++)
            {
                Equation eq = se.GenerateEq(new GeneralSettings());
                // The answer is the equation's variable field as a string. No rejection step
                // exists here, so every generated equation is kept.
                result.Add(new QuizInfrastructure.StatementModel{StatementText = eq.ToString(), Answer = eq.variable.ToString(), Try = ""});
            }

            return result;
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetTitle()
        {
            return Resource.ArithmeticAdvancedEquationTestTitle;
        }


        public string GetUniqueId()
        {
            // The unique id is a fixed literal rather than one derived from the type name.
            return "ASTest";
        }

        public string GetHardness()
        {
            return "✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    /// <summary>
    /// Same path as ArithmeticAdvancedEquationTest, but it passes SimpleSettings to GenerateEq and
    /// is rated one star.
    /// </summary>
    public class ArithmeticSimpleEquationTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.ArithmeticSimpleEquationTestDescription;
        }

        public string GetKey()
        {
            return "SuperSimpleEquation";
        }
        
        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> result = new List<QuizInfrastructure.StatementModel>();
            SimpleEngine se = new SimpleEngine();
            for (int i = 0; i < 10; i++)
            {
                Equation eq = se.GenerateEq(new SimpleSettings());
                result.Add(new QuizInfrastructure.StatementModel { StatementText = eq.ToString(), Answer = eq.variable.ToString(), Try = "" });
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.ArithmeticSimpleEquationTestTitle;
        }


        public string GetUniqueId()
        {
            // The unique id is a fixed literal, separate from the key "SuperSimpleEquation".
            return "SSTest";
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetHardness()
        {
            return "✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    /// <summary>
    /// Groups the seven equation quizzes: two integer, three fraction and two quadratic. Its list
    /// works the same way as ArithmeticTestGroup's.
    /// </summary>
    public class SimpleEquationsTestGroup : QuizInfrastructure.IQuizGroup
    {
        private string _Id = null;

        private List<QuizInfrastructure.IQuiz> _quizes;

        public SimpleEquationsTestGroup()
        {
            _quizes = new List<QuizInfrastructure.IQuiz>();
            // The id is the full type name, so it differs from ArithmeticTestGroup's id.
            _Id = this.GetType().ToString();
            _quizes.Add(new ArithmeticSimpleEquationTest());
            _quizes.Add(new ArithmeticAdvancedEquationTest());
            _quizes.Add(new AddSubFractionEquationTest());
            _quizes.Add(new DivMulFractionEquationTest());

            _quizes.Add(new ExpressionFractionEquationTest());
            _quizes.Add(new QuadraTest());
            _quizes.Add(new QuadraFracTest());

        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public void AddQuiz(QuizInfrastructure.IQuiz quiz)
        {
            _quizes.Add(quiz);
        }


        public string GetDescription()
        {
            return Resource.SimpleEquationsTestGroupDescription;
        }


        /// <summary>
        /// Returns the live internal list, so changes made by a caller are seen by later callers.
        /// </summary>
        public List<QuizInfrastructure.IQuiz> GetQuizes()
        {
            return _quizes;
        }

        public string GetTitle()
        {
            return Resource.SimpleEquationsTestGroupTitle;
        }


        public string GetUniqueId()
        {
            return _Id;
        }

        public string GetHardness()
        {
            return "✩✩";
        }
    }

    #endregion Fraction equation test groups

    /// <summary>
    /// Fixed generation parameters that FractionEngine reads for
    /// EasyParenthesisWithCompositesArithmeticTest; each getter returns a constant, and
    /// GetExpSettings returns null.
    /// </summary>
    public class EasyParenthesisWithCompositesArithmeticStatements : IFractionQuizGenerationSettings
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
            return 3;
        }

        public int GetUpperBound()
        {
            return 4;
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
            return 4;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }

    /// <summary>
    /// Produces ten evaluate-the-expression questions from FractionEngine; the answer is the
    /// simplified value of the whole generated expression.
    /// </summary>
    public class EasyParenthesisWithCompositesArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.EasyParenthesisWithCompositesArithmeticTestDescription;
        }

        public string GetKey()
        {
            return this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            var engine = new FractionEngine(new EasyParenthesisWithCompositesArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                var entity = engine.GenerateStatement();
                {
                    Fraction answer;

                    try
                    {
                        // Only an exception rejects a candidate here, so a zero result is a valid
                        // answer.
                        answer = new Evaluator().EvaluateExpression(entity.GetPolynomChain()).Simplify();
                    }
                    catch
                    {
                        i--;
                        continue;
                    }

                    string html = string.Format(Resource.StatementHTML, Resource.HeightScript, entity.ToHTMLString(true));

                    // HideFraction is set to an empty string, like the GCD, LCM and remainder
                    // quizzes and QuadraTest; QuadraFracTest sets "No".
                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = html,
                        HTML2 = "",
                        FractionAnswer = answer.ToJSON(),
                        HideFraction = ""
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.EasyParenthesisWithCompositesArithmeticTestTitle;
        }


        public string GetUniqueId()
        {
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }

        public string GetHardness()
        {
            return "✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }

    #region Quadratic test

    /// <summary>
    /// Constant settings for QuadraTest's engine: negatives are allowed and the upper bound is
    /// int.MaxValue.
    /// </summary>
    public class SimpleQuadraEqStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetMinWhole()
        {
            return 0;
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
            return true;
        }

        public int GetOverallWeight()
        {
            return 1;
        }

        public int GetUpperBound()
        {
            return int.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }

    /// <summary>
    /// Produces ten quadratic equations whose right side is 0. The engine supplies the left side
    /// and a collection of answers, which is serialized to JSON into MultiFracAnswer while
    /// FractionAnswer stays empty.
    /// </summary>
    public class QuadraTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.QuadraTestDescription;
        }

        public string GetKey()
        {
            return this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> _result = new List<QuizInfrastructure.StatementModel>();

            QuadraticEquationEngine engine = new QuadraticEquationEngine(new SimpleQuadraEqStatements());

            // The right side of every quadratic statement is rendered as the constant 0.
            Fraction _0 = 0;

            for (int i = 0; i < 10; i++)
            {
                // QuadraTest passes true and QuadraFracTest passes false; the engine decides what
                // this flag changes. No retry is done, so the returned entity is used directly.
                PEntity entity = engine.GenerateStatement(true);

                string str = entity.ToHTMLString(true) + Resource.EqualsSignTemplate + _0.ToHTMLString(false);
                string StatementHTML = string.Format(Resource.StatementHTML, Resource.HeightScript, str);

                // Json.NET serializes whatever entity.Answers holds, so the receiver of
                // MultiFracAnswer must read the same shape.
                string TheAnswers = Newtonsoft.Json.JsonConvert.SerializeObject(entity.Answers);

                // HideFraction is an empty string here, while the fraction variant sets "No".
                _result.Add(new QuizInfrastructure.StatementModel
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = StatementHTML,
                    HTML2 = "",
                    FractionAnswer = "",
                    MultiFracAnswer = TheAnswers,
                    HideFraction = ""
                });
            }

            return _result;
        }


        public string GetTitle()
        {
            return Resource.QuadraTestTitle;
        }

        public string GetUniqueId()
        {
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetHardness()
        {
            return "✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    /// <summary>
    /// Constant settings for QuadraFracTest, with smaller limits than SimpleQuadraEqStatements: at
    /// most 4 for the denominator, 3 for the numerator and 2 for the whole part.
    /// </summary>
    public class QuadraFractionEqStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetMinWhole()
        {
            return 0;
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
            return 4;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 3;
        }

        public int GetMaxWhole()
        {
            return 2;
        }

        public bool GetNegativeAllowance()
        {
            return true;
        }

        public int GetOverallWeight()
        {
            return 1;
        }

        public int GetUpperBound()
        {
            return int.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }

    /// <summary>
    /// Same path as QuadraTest, but with QuadraFractionEqStatements, false passed to
    /// GenerateStatement, five statements and HideFraction set to "No".
    /// </summary>
    public class QuadraFracTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.QuadraFracTestDescription;
        }

        public string GetKey()
        {
            return this.GetType().ToString();
        }

        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            List<QuizInfrastructure.StatementModel> _result = new List<QuizInfrastructure.StatementModel>();

            QuadraticEquationEngine engine = new QuadraticEquationEngine(new QuadraFractionEqStatements());

            Fraction _0 = 0;

            for (int i = 0; i < 5; i++)
            {
                PEntity entity = engine.GenerateStatement(false);

                string str = entity.ToHTMLString(true) + Resource.EqualsSignTemplate + _0.ToHTMLString(false);
                string StatementHTML = string.Format(Resource.StatementHTML, Resource.HeightScript, str);

                string TheAnswers = Newtonsoft.Json.JsonConvert.SerializeObject(entity.Answers);

                _result.Add(new QuizInfrastructure.StatementModel
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = StatementHTML,
                    HTML2 = "",
                    FractionAnswer = "",
                    MultiFracAnswer = TheAnswers,
                    HideFraction = "No"
                });
            }

            return _result;
        }

        public string GetTitle()
        {
            return Resource.QuadraFracTestTitle;
        }

        public string GetUniqueId()
        {
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/equation.png";
        }

        public string GetHardness()
        {
            // Five stars, the highest rating in this file.
            return "✩✩✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescSolveForX;
        }
    }

    #endregion Quadratic test

    #region GCD
    /// <summary>
    /// Constant settings passed to Infra.GetNextRandomFraction for each value of the GCD quiz; the
    /// min and max whole values are 2 and 12.
    /// </summary>
    public class GCDArithmeticStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetMinWhole()
        {
            return 2;
        }

        public bool GetBeautifulDivision()
        {
            return true;
        }

        public int GetLowerBound()
        {
            return 0;
        }

        public int GetMaxDenominator()
        {
            return 100;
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
            return 12;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 4;
        }

        public int GetUpperBound()
        {
            return int.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }
    // Greatest common divisor
    public class GCDArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.GCDArithmeticTestDescription;
        }

        public string GetKey()
        {
            return "GCDArithmeticTest";
        }

        /// <summary>
        /// Each pair is built as x = a·d and y = b·d from three random values, so d always divides
        /// both. The answer is the true GCD of the whole parts, which can exceed d: with d=3, a=4,
        /// b=6 we get x=12, y=18 and a GCD of 6.
        /// </summary>
        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            IFractionQuizGenerationSettings settings = new GCDArithmeticStatements();
            for (int i = 0; i < 10; i++)
            {
                var divider = Infra.GetNextRandomFraction(settings);
                var x = Infra.GetNextRandomFraction(settings) * divider;
                var y = Infra.GetNextRandomFraction(settings) * divider;

                // Equal x and y are rejected and regenerated, so the two numbers shown always
                // differ.
                if (x.EqualsTo(y)) { i--; continue; }
                else
                {
                    // The inner format fills GCDQuestionTemplate with the two numbers, and the
                    // result then becomes the body of StatementHTML.
                    string HTML = string.Format(Resource.StatementHTML, Resource.HeightScript, 
                        string.Format(Resource.GCDQuestionTemplate, x.ToHTMLString(false), y.ToHTMLString(false)));

                    // Only the whole part of each value's proper form is passed to Infra.GCD; for
                    // whole-number values this is the number itself.
                    var answer = (Fraction)Infra.GCD(x.ToProper().Whole, y.ToProper().Whole);

                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = HTML,
                        HTML2 = "",
                        FractionAnswer = answer.ToJSON(),
                        HideFraction = ""
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.GCDArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }

        public string GetHardness()
        {
            return "✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDeskFindGCD;
        }
    }
    #endregion GCD

    #region LCM
    /// <summary>
    /// Constant settings for the LCM quiz, with the same values as GCDArithmeticStatements.
    /// </summary>
    public class LCMArithmeticStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetMinWhole()
        {
            return 2;
        }

        public bool GetBeautifulDivision()
        {
            return true;
        }

        public int GetLowerBound()
        {
            return 0;
        }

        public int GetMaxDenominator()
        {
            return 100;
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
            return 12;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 4;
        }

        public int GetUpperBound()
        {
            return int.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }
    // Least common multiple
    public class LCMArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.LCMArithmeticTestDescription;
        }

        public string GetKey()
        {
            return "LCMArithmeticTest";
        }

        /// <summary>
        /// Builds two multiples of a common factor, rejects equal pairs, and stores Infra.LCM of
        /// their whole parts as the answer.
        /// </summary>
        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            IFractionQuizGenerationSettings settings = new LCMArithmeticStatements();
            for (int i = 0; i < 10; i++)
            {
                // The factor is the whole part of a random value divided by 1.7, and the cast to
                // long truncates it: 12/1.7 ≈ 7.06 gives 7, and 2/1.7 ≈ 1.18 gives 1.
                var divider = (Fraction)(long)(Infra.GetNextRandomFraction(settings).Whole / 1.7);
                // Both numbers are multiples of the same factor, so they share it: factor 7 with
                // random 2 and 3 gives x=14, y=21.
                var x = Infra.GetNextRandomFraction(settings) * divider;
                var y = Infra.GetNextRandomFraction(settings) * divider;

                if (x.EqualsTo(y)) { i--; continue; }
                else
                {
                    string HTML = string.Format(Resource.StatementHTML, Resource.HeightScript,
                        string.Format(Resource.GCDQuestionTemplate, x.ToHTMLString(false), y.ToHTMLString(false)));

                    // For x=14 and y=21 the common factor is 7, so the LCM is 14·21/7 = 42.
                    var answer = (Fraction)Infra.LCM(x.ToProper().Whole, y.ToProper().Whole);

                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = HTML,
                        HTML2 = "",
                        FractionAnswer = answer.ToJSON(),
                        HideFraction = ""
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.LCMArithmeticTestTitle;
        }

        public string GetUniqueId()
        {
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }

        public string GetHardness()
        {
            return "✩✩✩✩";
        }

        public string GetTaskDescription()
        {
            return Resource.TaskDescFindLCM;
        }
    }
    #endregion LCM

    #region Remainder
    /// <summary>
    /// Constant settings for the remainder quiz; its maximum whole value is 99, larger than the 12
    /// used by GCD and LCM.
    /// </summary>
    public class RemainderDivArithmeticStatements : IFractionQuizGenerationSettings
    {
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetMinWhole()
        {
            return 2;
        }

        public bool GetBeautifulDivision()
        {
            return true;
        }

        public int GetLowerBound()
        {
            return 0;
        }

        public int GetMaxDenominator()
        {
            return 100;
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
            return 99;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 4;
        }

        public int GetUpperBound()
        {
            return int.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }
    // Remainder of integer division
    public class RemainderDivArithmeticTest : QuizInfrastructure.IQuiz
    {
        public string GetDescription()
        {
            return Resource.RemainderDivArithmeticTestDescription;
        }

        public string GetKey()
        {
            return "RemainderDivArithmeticTest";
        }

        /// <summary>
        /// Draws a dividend x and a divisor y, keeps the pair only when x ≥ y, shows x ÷ y and
        /// stores the integer remainder as the answer.
        /// </summary>
        public List<QuizInfrastructure.StatementModel> GetQuestions()
        {
            var result = new List<QuizInfrastructure.StatementModel>();
            IFractionQuizGenerationSettings settings = new RemainderDivArithmeticStatements();
            for (int i = 0; i < 10; i++)
            {
                var x = Infra.GetNextRandomFraction(settings);
                var y = Infra.GetNextRandomFraction(settings);

                // A negative x − y triggers a retry; x equal to y is kept, and its remainder is 0.
                if ((x - y).Sign < 0) { i--; continue; }
                else
                {
                    // Division of long values truncates, so this is the integer quotient: x=47,
                    // y=5 gives 9.
                    long multiplier = x.Whole / y.Whole;
                    // The remainder is the dividend minus quotient times divisor: 47 − 9·5 = 2.
                    var remainder = (Fraction)(x.Whole - multiplier * y.Whole);

                    // The statement renders as a plain division of the two values, but the stored
                    // answer is only the remainder, not the quotient.
                    PEntity entity = new FractionDivEntity(new FractionSingleEntity{ Data = x },
                        new FractionSingleEntity{ Data = y });

                    string HTML = string.Format(Resource.StatementHTML, Resource.HeightScript, entity.ToHTMLString(true));

                    result.Add(new QuizInfrastructure.StatementModel
                    {
                        StatementText = "",
                        Answer = "",
                        Try = "",
                        HTML = HTML,
                        HTML2 = "",
                        FractionAnswer = remainder.ToJSON(),
                        HideFraction = ""
                    });
                }
            }

            return result;
        }

        public string GetTitle()
        {
            return Resource.RemainderDivArithmeticTestTitle;
        }

        public string GetUniqueId()
        {
            return "1" + this.GetType().ToString();
        }

        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }

        public string GetHardness()
        {
            return "✩✩✩✩";
        }

        public string GetTaskDescription()
        {
            // The task text asks for the remainder, which matches the answer stored in
            // FractionAnswer.
            return Resource.TaskDescCalcRemainder;
        }
    }
    #endregion
}
