
/*
 * Holds the outcome of PEntity.GetValue: a success flag and the computed fraction.
 */
namespace PCLMath
{
	public class PValue
	{
		public bool IsCalulated
		{
			get;set;
		}

		public Fraction FractionValue 
		{ 
			get;set;
		}

		public PValue()
		{
		}
	}
}
