/*
 * Defines four fraction quizzes that differ mainly in the settings object they give
 * FractionEngine, the number of questions they build and the star rating they report. Each
 * GetQuestions call creates one engine, then repeatedly generates an entity, evaluates its polynom
 * chain with a fresh Evaluator and simplifies the result. An attempt that yields null or throws
 * during evaluation is discarded and retried, so the returned list always holds the quiz's fixed
 * count. Each kept entity is rendered to HTML through the Resource.StatementHTML template and
 * paired with its answer serialized by Fraction.ToJSON.
 */
using System;
using System.Collections.Generic;
using QuizInfrastructure;
using Newtonsoft.Json;

namespace PCLMath
{
    /// <summary>
    /// Class to make evaluable Statements with whole and fractions
    /// </summary>
    public class AddSubFractionTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.AddSubFractionTestDescription;
        }
        
        public string GetKey()
        {
            return "SuperSimpleFractions";
        }
        
        /// <summary>
        /// Builds exactly ten questions from one engine configured with AddSubFractionStatements.
        /// That same engine is reused for every attempt, including retried ones.
        /// </summary>
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            FractionEngine fractionEngine = new FractionEngine(new AddSubFractionStatements());
            for (int i = 0; i < 10; i++)
            {
                // There is no null check here. A null entity would fail at the GetPolynomChain
                // call inside the try, and the catch below turns that failure into a retry, just
                // as it does for an evaluation error.
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);
                
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    // Simplify runs before serialization, so FractionAnswer holds the simplified
                    // result rather than the raw evaluated fraction.
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    // Undoing the increment means a failed attempt does not count, so the loop
                    // ends only after ten attempts have succeeded. Because the catch is bare,
                    // every exception type is handled this way.
                    i--;
                    continue;
                }
    
                // Resource.HeightScript and the entity markup are passed as format arguments 0 and
                // 1 of the StatementHTML template.
                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));
                
                // Only HTML and FractionAnswer carry content. The text fields stay empty, and
                // HTML2 is empty for this quiz, unlike DivMulFractionTest.
                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = String.Empty,
                    FractionAnswer =  fracSol.ToJSON()
                });

            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.AddSubFractionTestTitle;
        }
        
        public string GetUniqueId()
        {
            // The id is a digit prefix followed by the type's full name. The digit is 1 here, 2
            // for DivMulFractionTest and 3 for both expression quizzes.
            return "1" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/frac.png";
        }
        
        public string GetHardness()
        {
            // The number of stars rises across the quizzes: one here, then two, three and four for
            // the following quizzes.
            return "✩";
        }
        
        public string GetTaskDescription()
        {
            // All four quizzes return this same task description resource.
            return Resource.TaskDescEvaluate;
        }
    }
    
    /// <summary>
    /// Class to make simple advanced fraction quiz
    /// </summary>
    public class DivMulFractionTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.DivMulFractionTestDescription;
        }
        
        public string GetKey()
        {
            return "DivMulFractions";
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // Uses the same loop as AddSubFractionTest and also builds ten questions, but the
            // engine uses DivMulFractionStatements and each question gets a second rendering.
            FractionEngine fractionEngine = new FractionEngine(new DivMulFractionStatements());
            for (int i = 0; i < 10; i++)
            {
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    i--;
                    continue;
                }

                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));
                // The second rendering calls ToHTMLString2 with false and wraps the result in the
                // same template. It fills HTML2, which the add/sub and expression quizzes leave
                // empty.
                string html2 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString2(false));

                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = html2,
                    FractionAnswer =  fracSol.ToJSON()
                });

            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.DivMulFractionTestTitle;
        }
        
        public string GetUniqueId()
        {
            return "2" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/frac.png";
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
    
    /// <summary>
    /// Class to make simple advanced fraction quiz
    /// </summary>
    public class ExpressionFractionTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.ExpressionFractionTestDescription;
        }
        
        public string GetKey()
        {
            return "ExpressionFractions";
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            FractionEngine fractionEngine = new FractionEngine(new ExpressionFractionStatements());
            for (int i = 0; i < 6; i++)
            {
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);
                // A null entity is caught here, before evaluation, and retried with the same
                // decrement. The first two quizzes reach the same retry only through the exception
                // path.
                if (newPEntity == null)
                {
                    i--;
                    continue;
                }
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    i--;
                    continue;
                }

                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));

                // HTML2 is set to an empty literal, which has the same effect as the String.Empty
                // used by AddSubFractionTest.
                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer = fracSol.ToJSON()
                });

            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.ExpressionFractionTestTitle;
        }
        
        public string GetUniqueId()
        {
            // This quiz shares the prefix 3 with ComplexExpressionFractionTest. The two ids differ
            // only through the appended type name.
            return "3" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/frac.png";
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
    
    /// <summary>
    /// Class to make simple advanced fraction quiz
    /// </summary>
    public class ComplexExpressionFractionTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.ComplexExpressionFractionTestDescription;
        }
        
        public string GetKey()
        {
            return "ComplexExpressionFractions";
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            FractionEngine fractionEngine = new FractionEngine(new ComplexExpressionFractionStatements());
            // Builds four questions, the fewest of these quizzes, using
            // ComplexExpressionFractionStatements.
            for (int i = 0; i < 4; i++)
            {
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);
                if (newPEntity == null)
                {
                    i--;
                    continue;
                }
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    i--;
                    continue;
                }

                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));
                // Like DivMulFractionTest, this quiz fills HTML2 with a second rendering.
                string html2 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString2(false));

                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = html2,
                    FractionAnswer = fracSol.ToJSON()
                });

            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.ComplexExpressionFractionTestTitle;
        }
        
        public string GetUniqueId()
        {
            return "3" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/frac.png";
        }
        
        public string GetHardness()
        {
            return "✩✩✩✩";
        }
        
        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
}
