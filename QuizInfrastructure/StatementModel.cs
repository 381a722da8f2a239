/*
 * Two bindable models for one quiz statement. StatementModel holds the question text, display
 * markup and several answer forms, but it raises PropertyChanged only when AnswerQuality changes,
 * and its other setters notify no one. NStatementModel is a smaller model whose three properties
 * each notify listeners when they are set to a different value.
 */
using System.ComponentModel;

namespace QuizInfrastructure
{
    public class StatementModel : INotifyPropertyChanged
    {
        public StatementModel()
        {
        }

        public string StatementText { get; set; }

        /// <summary>
        /// HTML and HTML2 start as empty strings, so reading them before assignment gives "" rather
        /// than the null that StatementText, Answer, FractionAnswer, MultiFracAnswer and Try give.
        /// </summary>
        public string HTML { get; set; } = "";

        public string HTML2 { get; set; } = "";

        /// <summary>
        /// The three triples W/N/D, W1/N1/D1 and W2/N2/D2 all default to empty strings and raise no
        /// change notification when set.
        /// </summary>
        public string W { get; set; } = "";
        public string N { get; set; } = "";
        public string D { get; set; } = "";

        public string W1 { get; set; } = "";
        public string N1 { get; set; } = "";
        public string D1 { get; set; } = "";

        public string W2 { get; set; } = "";
        public string N2 { get; set; } = "";
        public string D2 { get; set; } = "";

        public string SpecialSymbol { get; set; } = "";

        public string Answer { get; set; }

        public string FractionAnswer { get; set; }

        public string MultiFracAnswer { get; set; }

        public bool NoSolutions { get; set; }

        public string Try { get; set; }

        private string answerquality = "";
        public string AnswerQuality
        {
            get
            {
                return answerquality;
            }
            set
            {
                // The inequality check skips the event when the same value is assigned again, so
                // bound listeners hear only about real changes, and strings are compared by value.
                if (answerquality != value)
                {
                    answerquality = value;
                    OnPropertyChanged("AnswerQuality");
                }
            }
        }

        /// <summary>
        /// Typed as object, so it can hold any value and readers must cast it.
        /// </summary>
        public object OListItem { get; set; }

        /// <summary>
        /// A string flag that starts as "No" rather than a bool, so any test of it depends on the
        /// exact spelling.
        /// </summary>
        public string HideFraction { get; set; } = "No";

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name, or does nothing when no handler is
        /// subscribed; being virtual, a subclass can extend it.
        /// </summary>
        protected virtual void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    public class NStatementModel : INotifyPropertyChanged
    {
        private string _StatementText;
        private string _Answer;
        private string _Try;

        public string StatementText
        {
            get
            {
                return _StatementText;
            }
            set
            {
                // Every setter in this class follows this pattern: assign and notify only when the
                // new value differs, so setting an equal value raises nothing.
                if (value != _StatementText)
                {
                    _StatementText = value;
                    OnPropertyChanged("StatementText");
                }
            }
        }

        public string Answer
        {
            get
            {
                return _Answer;
            }
            set
            {
                if (value != _Answer)
                {
                    _Answer = value;
                    OnPropertyChanged("Answer");
                }
            }
        }

        public string Try
        {
            get
            {
                return _Try;
            }
            set
            {
                if (value != _Try)
                {
                    _Try = value;
                    OnPropertyChanged("Try");
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Private, unlike StatementModel's, so a subclass cannot raise these notifications itself.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
