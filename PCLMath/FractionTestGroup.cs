/*
 * Groups fraction quizzes under one id, title and image. The constructor fills a list with six
 * quiz instances in a fixed order, AddQuiz appends after them, and GetQuizes hands out that same
 * list.
 */
using System.Collections.Generic;
using QuizInfrastructure;

namespace PCLMath
{
    /// <summary>
    /// Group of quiz tests
    /// </summary>
    public class FractionTestGroup : IQuizGroup, IQuizEntity
    {
        
        private string _Id;
        
        private List<IQuiz> _quizes;
        
        public FractionTestGroup()
        {
            this._quizes = new List<IQuiz>();
            // GetType().ToString() yields the namespace-qualified name of the runtime type, so a
            // subclass would report its own name as the id.
            this._Id = this.GetType().ToString();
            
            this._quizes.Add(new AddSubFractionTest());
            this._quizes.Add(new DivMulFractionTest());
            this._quizes.Add(new ExpressionFractionTest());
            this._quizes.Add(new ComplexExpressionFractionTest());
            this._quizes.Add(new AddSubDecimalFractionsTest());
            this._quizes.Add(new DivMulDecimalFractionsTest());
        }
        
        public string GetImagePath()
        {
            return "/Assets/frac.png";
        }
        
        public string GetDescription()
        {
            return Resource.FractionTestGroupDescription;
        }
        
        public void AddQuiz(IQuiz quiz)
        {
            this._quizes.Add(quiz);
        }
        
        public List<IQuiz> GetQuizes()
        {
            // Returns the internal list itself, not a copy. A caller that adds or removes items
            // therefore changes this group's contents.
            return this._quizes;
        }
        
        public string GetTitle()
        {
            return Resource.FractionTestGroupTitle;
        }
        
        public string GetUniqueId()
        {
            return this._Id;
        }
        
        public string GetHardness()
        {
            return "✩✩✩";
        }
    }
}
