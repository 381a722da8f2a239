/*
 * Returns a fixed set of generation limits, each a constant, that ComplexExpressionFractionTest
 * hands to a new FractionEngine when it builds its four questions. Every value equals the one in
 * ExpressionFractionStatements except GetOverallWeight.
 */
namespace PCLMath
{
    public class ComplexExpressionFractionStatements : PCLMath.IFractionQuizGenerationSettings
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
        /// Returns 4, as ExpressionFractionStatements does, where DivMulFractionStatements returns
        /// 1.
        /// </summary>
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
        /// Returns 9. This is the only value that sets this class apart from
        /// ExpressionFractionStatements, which returns 7; DivMulFractionStatements returns 3.
        /// </summary>
        public int GetOverallWeight()
        {
            return 9;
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
