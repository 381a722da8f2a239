/*
 * Two fixed rule sets for SimpleEngine. SimpleSettings makes two-member sides with factor 1 and at
 * most one x term, while GeneralSettings makes four-member sides with factors up to 9 and up to
 * twelve x terms.
 */
namespace PCLMath
{
    /// <summary>
    /// Rules SimpleEngine builds a linear equation by.
    /// </summary>
    public interface IGeneralSettings
    {
        /// <summary>
        /// Exclusive upper bound, since GeneratePolynom passes it to Random.Next; with
        /// SimpleSettings' minimum and maximum both 1, every factor is 1.
        /// </summary>
        int getmaxFactor();
        /// <summary>
        /// Largest constant value, inclusive, because one is added before Random.Next.
        /// </summary>
        int getmaxVar();
        int getminFactor();
        /// <summary>
        /// Cap on x members across both sides of one equation, counted by SimpleEngine's shared
        /// varCount.
        /// </summary>
        int getsimilarVarCount();
        int getleftCount();
        int getrightCount();
    }

    public class SimpleSettings : IGeneralSettings
    {
        public int getmaxFactor()
        {
            return 1;
        }

        public int getmaxVar()
        {
            return 10;
        }

        public int getminFactor()
        {
            return 1;
        }

        public int getsimilarVarCount()
        {
            return 1;
        }
        public int getleftCount()
        {
            return 2;
        }

        public int getrightCount()
        {
            return 2;
        }

    }

    public class GeneralSettings : IGeneralSettings
    {
        public int getmaxFactor()
        {
            // With a minimum of 1, drawn factors range from 1 to 9.
            return 10;
        }

        public int getmaxVar()
        {
            return 10;
        }

        public int getminFactor()
        {
            return 1;
        }

        public int getsimilarVarCount()
        {
            return 12;
        }
        public int getleftCount()
        {
            return 4;
        }

        public int getrightCount()
        {
            return 4;
        }

    }
}
