/*
 * Defines five plain arithmetic quizzes: multiply/divide, heavy multiply/divide, mixed,
 * add/subtract and heavy add/subtract. Each GetQuestions builds a FractionEngine around its own
 * statements object and loops until it has ten statements that evaluate. For each one it stores
 * the simplified result as JSON and the statement's HTML inside the shared StatementHTML template.
 * The remaining methods supply metadata through IQuiz and IQuizEntity: Resource strings for title
 * and description, a key, a unique ID made of a digit and the type name, the arithmetic image path
 * and a star string for hardness. Apart from the statements object, only MediumArithmeticTest's
 * first GenerateStatement argument differs from the others.
 */
using System;
using System.Collections.Generic;
using QuizInfrastructure;
using Newtonsoft.Json;

namespace PCLMath
{
    /// <summary>
    /// Class to make evaluable Statements with division and multiplication
    /// </summary>
    public class DivMulSimpleArithmeticTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.DivMulSimpleArithmeticTestDescription;
        }
        
        /// <summary>
        /// Literal key; the heavy tests in this file use the type name instead, so these keys do
        /// not follow renames.
        /// </summary>
        public string GetKey()
        {
            return "DivMulSimpleArithmeticTest";
        }
        
        /// <summary>
        /// A new list and a new engine are made on every call, so repeated calls do not share
        /// questions.
        /// </summary>
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // The statements object is the only thing that separates this question set from the
            // heavy multiply/divide one.
            FractionEngine fractionEngine = new FractionEngine(new DivMulSimpleArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                // This loop retries only on evaluation errors; a null statement is not caught
                // here.
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);

                // solution
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    // The Evaluator is created inside the try, so a failure while constructing it
                    // is also treated as a failed slot.
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    // The failed slot is retried, which keeps the count at 10. The loop does not
                    // end if evaluation always fails.
                    i--;
                    continue;
                }
    
                // Argument 0 is the height script and argument 1 the statement markup rendered
                // with ToHTMLString(true); the template's placeholders must match that order.
                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));
                
                // Only HTML and FractionAnswer carry content; the text fields and HideFraction
                // start as empty strings.
                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer = fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.DivMulSimpleArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // Both multiply/divide tests return "2" plus their own type name, so the IDs are still
            // different.
            return "2" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            // Every test in this file shares the arithmetic image, while the fraction quizzes use
            // their own.
            return "/Assets/arithm.png";
        }
        
        public string GetHardness()
        {
            // The plain multiply/divide test is two stars and its heavy variant three.
            return "✩✩";
        }
        
        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    
    /// <summary>
    /// Class to make evaluable Statements with division and multiplication
    /// </summary>
    public class HeavyDivMulSimpleArithmeticTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.HeavyDivMulSimpleArithmeticTestDescription;
        }
        
        public string GetKey()
        {
            // The key is the full type name, so renaming or moving the class changes the key.
            return this.GetType().ToString();
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // The heavy set differs from DivMulSimpleArithmeticTest only in this statements
            // object; the question loop is otherwise the same.
            FractionEngine fractionEngine = new FractionEngine(new HeavyDivMulSimpleArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);

                // solution
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    // Decrementing i before continue makes the next pass reuse the same index, so
                    // a failed statement never shifts the count.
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
                    FractionAnswer = fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.HeavyDivMulSimpleArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // Gives "2PCLMath.HeavyDivMulSimpleArithmeticTest", distinct from the plain one
            // through the type name.
            return "2" + this.GetType().ToString();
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
    /// Class to make evaluable Statements with mixed operations
    /// </summary>
    public class MediumArithmeticTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.MediumArithmeticTestDesciption;
        }
        
        public string GetKey()
        {
            // Fixed literal key that matches the class name but is not derived from it.
            return "MediumArithmeticTest";
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // The mixed-operation statements object drives both the operators used and the
            // settings that go with the true flag below.
            FractionEngine fractionEngine = new FractionEngine(new MediumArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                // The first argument is true here, while the other plain arithmetic tests pass
                // false; it is paired with beautiful-division settings.
                PEntity newPEntity = fractionEngine.GenerateStatement(true, false);

                // solution
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    // Each statement gets its own Evaluator, so one statement's evaluation cannot
                    // affect the next.
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    i--;
                    continue;
                }

                // Rendering happens only after evaluation succeeds, so no HTML is built for a
                // discarded statement.
                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));

                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer = fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.MediumArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // Prefix "1" even though the hardness is two stars; the prefix does not follow the
            // stars.
            return "1" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }
        
        public string GetHardness()
        {
            // Two stars, the same as the plain multiply/divide test.
            return "✩✩";
        }
        
        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    
    /// <summary>
    /// Class to make evaluable Statements with addition and subtraction
    /// </summary>
    public class AddSubSimpleArithmeticTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.AddSubSimpleArithmeticTestDesciption;
        }
        
        public string GetKey()
        {
            // Literal key, in the same style as the plain multiply/divide and mixed tests.
            return "AddSubSimpleArithmeticTest";
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // Addition and subtraction statements; GenerateStatement receives false, false here,
            // as in the other plain tests except MediumArithmeticTest.
            FractionEngine fractionEngine = new FractionEngine(new AddSubSimpleArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);

                // solution
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    // If evaluation throws, fracSol is never assigned and the catch skips to the
                    // retry, so nothing below runs with an unset answer.
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    i--;
                    continue;
                }

                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));

                // Each successful pass adds exactly one model, so the list length equals the loop
                // bound of ten.
                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer = fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.AddSubSimpleArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // Gives "1PCLMath.AddSubSimpleArithmeticTest".
            return "1" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }
        
        public string GetHardness()
        {
            // One star, the lowest hardness in this file.
            return "✩";
        }
        
        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
    
    /// <summary>
    /// Class to make evaluable Statements with addition and subtraction of large numbers
    /// </summary>
    public class HeavyAddSubSimpleArithmeticTest : IQuiz, IQuizEntity
    {
        
        public string GetDescription()
        {
            return Resource.HeavyAddSubSimpleArithmeticTestDescription;
        }
        
        public string GetKey()
        {
            // The key comes from the type name, like the other "Heavy" tests.
            return this.GetType().ToString();
        }
        
        public List<StatementModel> GetQuestions()
        {
            List<StatementModel> questions = new List<StatementModel>();
            // Members can be as large as 20000, so two-member sums stay far below int overflow.
            FractionEngine fractionEngine = new FractionEngine(new HeavyAddSubSimpleArithmeticStatements());
            for (int i = 0; i < 10; i++)
            {
                // The flags match the plain add/subtract test; only the statements object differs.
                PEntity newPEntity = fractionEngine.GenerateStatement(false, false);

                // solution
                Fraction fracSol;
                try
                {
                    Evaluator evaluator = new Evaluator();
                    // The answer is the simplified evaluator result, serialised next to the HTML
                    // below.
                    fracSol = evaluator.EvaluateExpression(newPEntity.GetPolynomChain()).Simplify();
                }
                catch
                {
                    i--;
                    continue;
                }

                // Uses the same template and arguments as every other test in this file.
                string html1 = String.Format(Resource.StatementHTML, Resource.HeightScript, newPEntity.ToHTMLString(true));

                questions.Add(new StatementModel()
                {
                    StatementText = "",
                    Answer = "",
                    Try = "",
                    HTML = html1,
                    HTML2 = "",
                    FractionAnswer = fracSol.ToJSON(),
                    HideFraction = ""
                });
            }
            return questions;
        }
        
        public string GetTitle()
        {
            return Resource.HeavyAddSubSimpleArithmeticTestTitle;
        }
        
        public string GetUniqueId()
        {
            // Shares prefix "1" with the plain add/subtract test; the type name keeps the IDs
            // apart.
            return "1" + this.GetType().ToString();
        }
        
        public string GetImagePath()
        {
            return "/Assets/arithm.png";
        }
        
        public string GetHardness()
        {
            // Three stars, the same as the other heavy tests.
            return "✩✩✩";
        }
        
        public string GetTaskDescription()
        {
            return Resource.TaskDescEvaluate;
        }
    }
}
