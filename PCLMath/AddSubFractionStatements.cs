/*
 * Answers the IFractionQuizGenerationSettings getters with fixed literals and keeps no state. It
 * matches AddSubFractionEquationStatements except that the numerator and denominator limits are
 * smaller.
 */
namespace PCLMath
{
    public class AddSubFractionStatements : IFractionQuizGenerationSettings
    {
        #region IFractionQuizGenerationSettings Members

        /// <summary>
        /// Returns null rather than a further settings object.
        /// </summary>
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
            return false;
        }

        public int GetLowerBound()
        {
            return 0;
        }

        /// <summary>
        /// The denominator limit is 10, half the 20 used by both equation settings classes.
        /// </summary>
        public int GetMaxDenominator()
        {
            return 10;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        /// <summary>
        /// The numerator limit is 2, the smallest of the three settings classes.
        /// </summary>
        public int GetMaxNumerator()
        {
            return 2;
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
