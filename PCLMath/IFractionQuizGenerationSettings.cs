namespace PCLMath
{
    /// <summary>
    /// Rules a quiz hands to FractionEngine, Infra.GetNextRandomFraction and
    /// QuadraticEquationEngine: the ranges of the random fractions and the weight budget of a
    /// statement.
    /// </summary>
    public interface IFractionQuizGenerationSettings
    {
        /// <summary>
        /// Settings of the sub-engine that fills exponent slots; null where no exponent is made.
        /// </summary>
        IFractionQuizGenerationSettings GetExpSettings();

        int GetMinWhole();

        int GetMaxWhole();

        int GetMaxNumerator();

        int GetMaxDenominator();

        /// <summary>
        /// Entities picked by FractionEngine weigh more than the lower bound and at most the
        /// upper bound.
        /// </summary>
        int GetLowerBound();

        int GetUpperBound();

        int GetMaxMemberCount();

        int GetOverallWeight();

        bool GetNegativeAllowance();

        bool GetBeautifulDivision();

        bool IsDecimal();
    }
}
