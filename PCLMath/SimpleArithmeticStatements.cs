/*
 * Five constant settings classes for whole-number arithmetic statements, each answering the same
 * interface with fixed literals. All five share a numerator limit of 0, a denominator limit of 10,
 * a member count of 2, an upper bound of int.MaxValue, no negatives, no decimals and a null
 * GetExpSettings. They differ only in four values: the beautiful-division flag, the lower bound,
 * the whole limit and the weight. The two division and multiplication classes return a lower bound
 * of 1, as DivMulFractionStatements does, while the others return 0.
 */
namespace PCLMath
{
    /// <summary>
    /// Baseline addition and subtraction settings: whole limit 10, weight 1, with beautiful
    /// division off.
    /// </summary>
    public class AddSubSimpleArithmeticStatements : PCLMath.IFractionQuizGenerationSettings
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
            // 0 here and in every class of this file, paired with a positive whole limit. The
            // fraction settings reverse that pairing.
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
            return 1;
        }
        
        public int GetUpperBound()
        {
            // int.MaxValue, shared by every class in this file. Only the parenthesis settings
            // return a finite upper bound.
            return int.MaxValue;
        }
        
        public bool IsDecimal()
        {
            return false;
        }
    }
    
    /// <summary>
    /// The only class in this file without division or multiplication in its name that returns true
    /// for beautiful division. It has a whole limit of 20 and a weight of 4, the highest weight in
    /// this file.
    /// </summary>
    public class MediumArithmeticStatements : PCLMath.IFractionQuizGenerationSettings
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
            // True, the same value both division and multiplication classes return here.
            return true;
        }
        
        public int GetLowerBound()
        {
            return 0;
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
            return 20;
        }
        
        public bool GetNegativeAllowance()
        {
            return false;
        }
        
        public int GetOverallWeight()
        {
            return 4;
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
    
    /// <summary>
    /// Identical to AddSubSimpleArithmeticStatements except for the whole limit, which is 20000
    /// instead of 10; the weight stays 1.
    /// </summary>
    public class HeavyAddSubSimpleArithmeticStatements : PCLMath.IFractionQuizGenerationSettings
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
            // The largest whole limit among all the settings classes, 2000 times the baseline of
            // 10.
            return 20000;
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
    }
    
    /// <summary>
    /// Division and multiplication settings: beautiful division on, lower bound 1, whole limit 10,
    /// weight 3.
    /// </summary>
    public class DivMulSimpleArithmeticStatements : PCLMath.IFractionQuizGenerationSettings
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
            return true;
        }
        
        /// <summary>
        /// 1 rather than the 0 of the add/sub classes, matching
        /// HeavyDivMulSimpleArithmeticStatements and DivMulFractionStatements.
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
        
        public int GetUpperBound()
        {
            return int.MaxValue;
        }
        
        public bool IsDecimal()
        {
            return false;
        }
    }
    
    /// <summary>
    /// Same as DivMulSimpleArithmeticStatements except for a whole limit of 99 instead of 10.
    /// </summary>
    public class HeavyDivMulSimpleArithmeticStatements : PCLMath.IFractionQuizGenerationSettings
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
            return true;
        }
        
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
            return 0;
        }
        
        public int GetMaxWhole()
        {
            return 99;
        }
        
        public bool GetNegativeAllowance()
        {
            return false;
        }
        
        /// <summary>
        /// Stays 3, so the larger whole limit leaves the weight unchanged, just as
        /// HeavyAddSubSimpleArithmeticStatements keeps 1.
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
    }
}
