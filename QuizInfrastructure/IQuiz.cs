/*
 * Contracts for quiz content: quizzes and quiz groups share the identity and display getters of
 * IQuizEntity, and a quiz adds its key, task description and questions.
 */
using System.Collections.Generic;

namespace QuizInfrastructure
{
    public interface IQuiz : IQuizEntity
    {        
        string GetKey();
        string GetTaskDescription();
        List<StatementModel> GetQuestions();
    }

    public interface IQuizEntity
    {
        string GetUniqueId();
        string GetTitle();
        string GetDescription();
        string GetImagePath();
        string GetHardness();
    }

    public interface IQuizGroup : IQuizEntity
    {
        void AddQuiz(IQuiz quiz);
        List<IQuiz> GetQuizes();
    }
}
