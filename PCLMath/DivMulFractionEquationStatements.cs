/*
 * Returns fixed literals for every IFractionQuizGenerationSettings getter and holds no state.
 * Compared with the add/sub settings, it raises the lower bound to 1, the numerator limit to 10
 * and the overall weight to 3.
 */
namespace PCLMath
{
    public class DivMulFractionEquationStatements : IFractionQuizGenerationSettings
    {
        #region IFractionQuizGenerationSettings Members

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

        /// <summary>
        /// This is the only settings class that uses a lower bound of 1 instead of 0.
        /// </summary>
        public int GetLowerBound()
        {
            return 1;
        }

        public int GetMaxDenominator()
        {
            return 20;
        }

        public int GetMaxMemberCount()
        {
            return 2;
        }

        /// <summary>
        /// The numerator limit is 10, one more than the 9 in AddSubFractionEquationStatements.
        /// </summary>
        public int GetMaxNumerator()
        {
            return 10;
        }

        public int GetMaxWhole()
        {
            return 0;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        /// <summary>
        /// The weight is 3, compared with 1 in both add/sub settings classes.
        /// </summary>
        public int GetOverallWeight()
        {
            return 3;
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
