/*
 * Returns constant generation limits that DivMulFractionTest passes to a new FractionEngine for
 * its ten questions. It differs from ExpressionFractionStatements only in GetLowerBound and
 * GetOverallWeight.
 */
namespace PCLMath
{
    public class DivMulFractionStatements : PCLMath.IFractionQuizGenerationSettings
    {
        
        public PCLMath.IFractionQuizGenerationSettings GetExpSettings()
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
        /// Returns 1, while both expression settings classes return 4 here.
        /// </summary>
        public int GetLowerBound()
        {
            return 1;
        }
        
        public int GetMaxDenominator()
        {
            return 10;
        }
        
        public int GetMaxMemberCount()
        {
            return 2;
        }
        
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
        /// Returns 3, below the 7 and 9 that the expression settings classes return.
        /// </summary>
        public int GetOverallWeight()
        {
            return 3;
        }
        
        /// <summary>
        /// int.MaxValue, the same value that each fraction settings class returns here.
        /// </summary>
        public int GetUpperBound()
        {
            return int.MaxValue;
        }
        
        public bool IsDecimal()
        {
            return false;
        }
    }
}
