/*
 * Returns constant generation limits that ExpressionFractionTest passes to a new FractionEngine
 * for its six questions. Apart from GetOverallWeight, the values equal those of
 * ComplexExpressionFractionStatements.
 */
namespace PCLMath
{
    public class ExpressionFractionStatements : PCLMath.IFractionQuizGenerationSettings
    {
        
        /// <summary>
        /// Returns null, as each sibling settings class does.
        /// </summary>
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
        
        public int GetLowerBound()
        {
            return 4;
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
        /// Returns 7, where ComplexExpressionFractionStatements returns 9. This weight is the only
        /// value that tells the two settings classes apart.
        /// </summary>
        public int GetOverallWeight()
        {
            return 7;
        }
        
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
