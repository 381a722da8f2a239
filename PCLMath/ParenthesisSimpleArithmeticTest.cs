/*
 * Builds three parenthesis arithmetic quizzes, each making ten questions per call. GetQuestions
 * hands a statements object to a FractionEngine and asks it for a statement. It evaluates that
 * statement's polynom chain with a fresh Evaluator, simplifies the result and stores it as JSON
 * for answer checking, and it fills the shared StatementHTML template with the statement's markup.
 * The other methods return fixed metadata that the quiz infrastructure reads through IQuiz and
 * IQuizEntity: title, description, key, unique ID, image and a star string for hardness. The three
 * classes differ only in their statements object, the first argument to GenerateStatement, and
 * their metadata.
 */
using System;
using System.Collections.Generic;
using QuizInfrastructure;
using Newtonsoft.Json;

namespace PCLMath
{
    /// <summary>
    /// Class to make evaluable Statements with parenthesis
    /// </summary>
    public class ParenthesisSimpleArithmeticTest : IQuiz, IQuizEntity
    {
        
        /// <summary>
        /// Text comes from the Resource table, so it follows whatever culture Resource resolves to.
        /// </summary>
        public string GetDescription()
        {
            return Resource.ParenthesisSimpleArithmeticTestDescription;
        }
        
        /// <summary>
        /// A fixed literal key, unlike the two heavy variants below, which derive theirs from the
        /// type name.
        /// </summary>
        public string GetKey()
        {
            return "ParenthesisSimpleArithmeticTest";
        }
        
        /// <summary>
        /// Each call builds a new list and a new engine, so nothing is shared between calls or
        /// between quiz instances.
        /// </summary>
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // One engine serves all ten statements of this call; the statements object passed here
            // is what sets the kind of expression produced.
            FractionEngine fractionEngine = new FractionEngine(new ParenthesisSimpleArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                // Parenthesis statements are evaluated the same way; only evaluation exceptions
                // cause a retry.
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);

                // solution
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    // Simplify runs before serialising, so the stored answer is the simplified
                    // form of whatever the evaluator returns rather than its raw result.
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    // The failed slot is retried so there are always 10 questions. This cannot
                    // stop if every attempt throws.
                    i--;
                    continue;
                }

                // The template takes the height script as argument 0 and the statement markup as
                // argument 1, so its placeholders must keep that order.
                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));
                
                // StatementText, Answer and Try start empty; the value to check against is held
                // only in FractionAnswer, and HideFraction is set to an empty string as well.
                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer =  fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.ParenthesisSimpleArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // All three tests in this file use prefix "1"; Type.ToString gives the
            // namespace-qualified name, so this returns "1PCLMath.ParenthesisSimpleArithmeticTest"
            // and the IDs stay distinct.
            return "1" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }
        
        public string GetHardness()
        {
            // Two stars here, three for both heavy variants.
            return "✩✩";
        }
        
        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    
    /// <summary>
    /// Class to make evaluable Statements with parenthesis
    /// </summary>
    public class HeavyParenthesisSimpleArithmeticTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.HeavyParenthesisSimpleArithmeticTestDescription;
        }
        
        public string GetKey()
        {
            // The key is the type name, so it changes if the class is renamed.
            return this.GetType().ToString();
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // Same loop as the plain parenthesis test; only this statements object differs.
            FractionEngine fractionEngine = new FractionEngine(new HeavyParenthesisSimpleArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                // Members go up to 150 through HeavyParenthesisSimpleArithmeticStatements.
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
                
                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer =  fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.HeavyParenthesisSimpleArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // Gives "1PCLMath.HeavyParenthesisSimpleArithmeticTest", distinct from the plain
            // variant only through the type name.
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
    
    /// <summary>
    /// Class to make evaluable Statements with parenthesis
    /// </summary>
    public class HeavyParenthesisWithDivMulArithmeticTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            // The description reuses the heavy parenthesis resource with a "111111 " prefix.
            return "111111 " + Resource.HeavyParenthesisSimpleArithmeticTestDescription;
        }
        
        public string GetKey()
        {
            // Same pattern as the other heavy test: the namespace-qualified type name.
            return this.GetType().ToString();
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // The statements object here differs from the heavy parenthesis one, while the title
            // and description resources are shared with it.
            FractionEngine fractionEngine = new FractionEngine(new HeavyParenthesisWithDivMulArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                // true is passed, like MediumArithmeticTest, because division appears here.
                PEntity newPEntity = fractionEngine.GenerateStatement(true, false);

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
                
                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer =  fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            // The title reuses the heavy parenthesis resource with "11111" at the start and no
            // space.
            return "11111" + Resource.HeavyParenthesisSimpleArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // Gives "1PCLMath.HeavyParenthesisWithDivMulArithmeticTest".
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
}
