/*
 * Holds three constant settings classes for parenthesis arithmetic statements; each only returns
 * literals and computes nothing. All three return 0 for the lower bound and the numerator limit,
 * and a small finite upper bound, unlike the fraction settings, which return int.MaxValue there.
 * They differ in the whole limit, the weight, the upper bound and the beautiful-division flag.
 */
namespace PCLMath
{
    /// <summary>
    /// The lightest of the three: whole limit 10, upper bound 2, weight 3, with beautiful division
    /// off.
    /// </summary>
    public class ParenthesisSimpleArithmeticStatements : PCLMath.IFractionQuizGenerationSettings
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
        
        public int GetLowerBound()
        {
            return 0;
        }
        
        public int GetUpperBound()
        {
            // A finite 2 here, where the fraction settings and the simple arithmetic settings
            // return int.MaxValue.
            return 2;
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
            // Returns 0 while GetMaxWhole returns 10. The fraction settings reverse this, pairing
            // a numerator limit of 10 with a whole limit of 0.
            return 0;
        }
        
        public int GetMaxWhole()
        {
            return 10;
        }
        
        public bool GetNegativeAllowance()
        {
            return false;
        }
        
        public int GetOverallWeight()
        {
            return 3;
        }
        
        public bool IsDecimal()
        {
            return false;
        }
    }
    
    /// <summary>
    /// Same values as ParenthesisSimpleArithmeticStatements except a whole limit of 150 instead of
    /// 10 and a weight of 4 instead of 3.
    /// </summary>
    public class HeavyParenthesisSimpleArithmeticStatements : IFractionQuizGenerationSettings
    {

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

        public int GetUpperBound()
        {
            return 2;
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
            return 0;
        }

        public int GetMaxWhole()
        {
            return 150;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 4;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }
    
    /// <summary>
    /// The only one of the three that returns true for beautiful division. It also raises the upper
    /// bound to 3 and the weight to 5, while keeping the whole limit at 10.
    /// </summary>
    public class HeavyParenthesisWithDivMulArithmeticStatements : IFractionQuizGenerationSettings
    {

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
            return true;
        }

        public int GetLowerBound()
        {
            return 0;
        }

        public int GetUpperBound()
        {
            return 3;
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
            return 0;
        }

        public int GetMaxWhole()
        {
            return 10;
        }

        public bool GetNegativeAllowance()
        {
            return false;
        }

        public int GetOverallWeight()
        {
            return 5;
        }

        public bool IsDecimal()
        {
            return false;
        }
    }
}
