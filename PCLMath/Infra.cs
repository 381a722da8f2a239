/*
 * Static helpers shared by the entity classes: superscript markup chosen by the OS flag, Euclid's
 * GCD with an LCM built on it, random fraction generation driven by quiz settings, numeric string
 * checks and divisor listing. One shared Random serves GetNextRandomFraction and the other callers
 * of rnd, so their draws interleave. SplitToFractionAddEntity builds on GetNextRandomFraction and
 * fills the two vacant operand slots of a new addition entity.
 */
using System;
using System.Collections.Generic;

namespace PCLMath
{
	public static class Infra
	{
		/// <summary>
		/// Any value other than "W" switches both exponent tags to the nested small-font form.
		/// </summary>
		public static string OS = "W";

		public static string ExpOpenTag
		{
			get
			{
				return OS == "W" ? "<sup>" : "<sup><small><small>";
			}
		}

		public static string ExpCloseTag
		{
			get
			{
				return OS == "W" ? "</sup>" : "</small></small></sup>";
			}
		}

		public static Random rnd = new Random(System.DateTime.Now.Millisecond);

		/// <summary>
		/// Euclid's algorithm; e.g. GCD(12, 18) steps (12,18) → (18,12) → (12,6) → (6,0) and
		/// returns 6.
		/// </summary>
		public static long GCD(long a, long b)
		{
			long helper;

			while (b != 0)
			{
				helper = a % b;
				a = b;
				b = helper;
			}

			return a;
		}

		/// <summary>
		/// Divides the absolute product by the GCD; e.g. LCM(4, 6) = 24 / 2 = 12.
		/// </summary>
		public static long LCM(long a, long b)
		{
			return System.Math.Abs(a * b) / GCD(a, b);
		}

		public static Fraction GetNextRandomFraction(IFractionQuizGenerationSettings settings, Fraction border = null)
		{
			long sign = settings.GetNegativeAllowance() ? (rnd.Next(Int32.MinValue, Int32.MaxValue) < 0 ? -1 : 1) : 1;
			long whole = settings.GetMaxWhole() == 0 ? 0 : rnd.Next(settings.GetMinWhole(), settings.GetMaxWhole() + 1);
			long numerator = settings.GetMaxNumerator() == 0 ? 0 : rnd.Next(1, settings.GetMaxNumerator() + 1);
			long denominator;

			if (settings.GetMaxDenominator() == 0)
			{
				denominator = 1;
			}
			else
			{
				denominator = rnd.Next(1, settings.GetMaxDenominator() + 1);

				// Avoid getting fraction equal to 1.
				if (denominator == numerator)
				{
					// Because of this bump the denominator can exceed the configured maximum by
					// one.
					denominator += 1;
				}

				// Normalize to power of 10.
				if (settings.IsDecimal())
				{
					// Replaces the random choice: a numerator with n digits gets 10^n, e.g.
					// numerator 37 gives 100, so 37/100 reads as 0.37.
					denominator = (long)System.Math.Pow(10, numerator.ToString().Length);
				}
			}

			Fraction result = new Fraction(sign, whole, numerator, denominator) { DisplayDecimal = settings.IsDecimal() };
			result = result.ToProper();

			return result;
		}


		public static bool IsNumeric(String s)
		{
			long temp;
			return Int64.TryParse(s, out temp);
		}

		public static bool IsDecimalNumeric(String s)
		{
			decimal temp;
			return Decimal.TryParse(s.Replace(',', '.'), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out temp);
		}
				

		/// <summary>
		/// Splits a gets a formula to add two fractions (handles both proper and mixed), which sum up to be the given fraction.
		/// </summary>
		public static PEntity SplitToFractionAddEntity(Fraction toSplit, IFractionQuizGenerationSettings settings)
		{
			FractionAddEntity result = new FractionAddEntity();

			Fraction first = null;
			do
			{
				// Redraws until the first addend differs from the target, so neither addend is the
				// whole value; the second addend is the difference computed by Fraction
				// subtraction.
				first = GetNextRandomFraction(settings);
			} while (first.EqualsTo(toSplit));

			FractionSingleEntity firstEntity = new FractionSingleEntity();
			firstEntity.Data = first;
			FractionSingleEntity secondEntity = new FractionSingleEntity();
			secondEntity.Data = toSplit - first;

			// Indices 1 and 3 are the vacant operand slots between the brackets and the plus sign.
			result.GetChain()[1].ReplaceWith(firstEntity);
			result.GetChain()[3].ReplaceWith(secondEntity);

			return result;
		}

		/// <summary>
		/// Lists divisors in ascending order, e.g. 12 -&gt; 1, 2, 3, 4, 6, 12. For 0 and 1 only 1 is
		/// returned.
		/// </summary>
		public static List<long> Divisors(long num)
		{
			List<long> result = new List<long>();
			result.Add(1);

			for (long i = 2; i <= num / 2; i++)
			{
				if (num % i == 0)
				{
					result.Add(i);
				}
			}

			if (num != 0 && num != 1)
			{
				result.Add(num);
			}

			return result;
		}

		public static FractionEngineCache EngineCache = FractionEngineCache.Instance;
	}
}
