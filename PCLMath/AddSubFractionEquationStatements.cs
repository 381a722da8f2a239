/*
 * Supplies constant answers for the IFractionQuizGenerationSettings interface. Every getter
 * returns a literal, so the class holds no state, and its methods can be called in any order and
 * any number of times.
 */
namespace PCLMath
{
    public class AddSubFractionEquationStatements : IFractionQuizGenerationSettings
    {
        #region IFractionQuizGenerationSettings Members

        public int GetMinWhole()
        {
            return 1;
        }

        public bool GetBeautifulDivision()
        {
            return false;
        }

        /// <summary>
        /// Returns null instead of another settings object.
        /// </summary>
        public IFractionQuizGenerationSettings GetExpSettings()
        {
            return null;
        }

        public int GetLowerBound()
        {
            return 0;
        }

        /// <summary>
        /// The limits of 20 and 9 here are higher than those in AddSubFractionStatements, which
        /// uses 10 and 2.
        /// </summary>
        public int GetMaxDenominator()
        {
            return 20;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        public int GetMaxNumerator()
        {
            return 9;
        }

        public int GetMaxWhole()
        {
            return 0;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 1;
        }

        /// <summary>
        /// int.MaxValue is the largest value an int can hold, paired here with a lower bound of 0.
        /// </summary>
        public int GetUpperBound()
        {
            return int.MaxValue;
        }

        public bool IsDecimal()
        {
            return false;
        }

        #endregion
    }
}
