using System;
using System.Globalization;

namespace PCLMath
{
    /// <summary>
    /// Class representing a fraction.
    /// </summary>
    public class Fraction : Mem
    {
        /// <summary>
        /// The sign of the fraction.
        /// <value>If positive and hence value is 1 fraction marked as positive. If negative and hence value is -1, fraction is negative. If 0, fraction is positive.</value>
        /// </summary>
        private long sign;

        /// <summary>
        /// The getter reduces any stored value to 1 or -1, with 0 counting as positive. Arithmetic
        /// reads the raw field only in Pow.
        /// </summary>
        public long Sign
        {
            get
            {
                //0 is also positive
                if (sign >= 0)
                    return 1;
                return -1;
            }
            set { sign = value; }
        }

        /// <summary>
        /// Whole part of the fraction.
        /// <pre>value >= 0</pre>
        /// </summary>
        public long Whole { get; set; }

        /// <summary>
        /// Numerator of the fraction.
        /// <pre>value >= 0</pre>
        /// </summary>
        public long Numerator { get; set; }

        /// <summary>
        /// Denominator of the fraction.
        /// <pre>value >= 0</pre>
        /// </summary>
        public long Denominator { get; set; }

        /// <summary>
        /// Fraction for special use.
        /// </summary>
        public bool SpecialUse { get; set; }

        public bool IsVariable { get; set; }

        public bool DisplayDecimal { get; set; }

        /// <summary>
        /// Constructor for Fraction class.
        /// </summary>
        /// <param name="sign">Sign of the fraction.</param>
        /// <param name="whole">Whole part of the fraction.</param>
        /// <param name="numerator">Numerator of the fraction.</param>
        /// <param name="denominator">Denominator of the fraction.</param>
        /// <exception cref="Exception">"Denominator cannot be 0" - Thrown when denominator is set as 0.</exception>        
        public Fraction(long sign, long whole, long numerator, long denominator, bool isVariable = false)
        {
            // Every operation that builds a zero denominator throws here, including division by a
            // zero value.
            if (denominator == 0)
                throw new Exception("Denominator cannot be 0.");

            Sign = sign;
            Whole = whole;
            Numerator = numerator;
            Denominator = denominator;
            IsVariable = isVariable;
        }

        public override PolynomMemberType getMemberType()
        {
            return PolynomMemberType.Member;
        }

        /// <summary>
        /// Gets improper fraction.
        /// </summary>
        /// <returns>An object of the class Fraction.</returns>
        public Fraction ToImproper()
        {
            // Example: 2 3/4 becomes 11/4. The sign is carried separately and stays out of the
            // numerator.
            long newNumerator;
            if (Whole == 0)
                newNumerator = Numerator;
            else
                newNumerator = (Whole * Denominator) + Numerator;

            return new Fraction(Sign, 0, newNumerator, Denominator);
        }

        /// <summary>
        /// Gets the proper fraction.
        /// </summary>
        /// <returns>An object of the class Fraction.</returns>
        public Fraction ToProper()
        {
            Fraction imp = ToImproper();
            // Example: 11/4 becomes whole 2 and numerator 3 over 4.
            long whole = imp.Numerator / imp.Denominator;
            long numerator = imp.Numerator % imp.Denominator;
            return new Fraction(Sign, whole, numerator, imp.Denominator) { DisplayDecimal = DisplayDecimal };
        }

        /// <summary>
        /// Method to simplify the fraction.
        /// <pre>Simplified fraction should not hold any common factors between the Numerator and the Denominator.</pre>
        /// </summary>
        /// <returns>Simplified fraction.</returns>
        public Fraction Simplify(Fraction fraction)
        {
            long gcd = Infra.GCD(fraction.Numerator, fraction.Denominator);
            return new Fraction(fraction.Sign, fraction.Whole, fraction.Numerator / gcd, fraction.Denominator / gcd);
        }

        public Fraction Simplify()
        {
            // This overload reduces in place and returns the same instance. The other overload
            // leaves its argument untouched.
            long gcd = Infra.GCD(Numerator, Denominator);
            Numerator = Numerator / gcd;
            Denominator = Denominator / gcd;
            return this;
        }

        public override PolynomMember Add(PolynomMember pm)
        {
            return this + (Fraction)pm;
        }

        public override PolynomMember Sub(PolynomMember pm)
        {
            return this - (Fraction)pm;
        }

        public override PolynomMember Mul(PolynomMember pm)
        {
            return this * (Fraction)pm;
        }

        public override PolynomMember Div(PolynomMember pm)
        {
            return this / (Fraction)pm;
        }

        /// <summary>
        /// The exponent is read in proper form, so an improper whole such as 2/1 counts as 2. A zero
        /// exponent returns 1, and zero to that power throws. A negative exponent is handled by
        /// inverting the base. An integer exponent multiplies repeatedly and stays exact. Otherwise,
        /// as for 1/2, the result goes through double and decimal, so precision is lost; that path
        /// takes the original base, as the exponent's decimal carries its sign.
        /// </summary>
        public override PolynomMember Pow(PolynomMember pm)
        {
            var d = ((Fraction)pm).ToProper();
            // The multiplicative identity: 1 whole, 0/1.
            Fraction res = new Fraction(1, 1, 0, 1);
            if (d.Whole == 0 && d.Numerator == 0)
            {
                if (Whole == 0 & Numerator == 0)
                    throw new ArithmeticException("Unable to raise zero to this power.");
                else
                    return new Fraction(1, 1, 0, 1);
            }
            Fraction improper = this.ToImproper();
            if (d.sign < 0)
            {
                var i = improper.Numerator;
                improper.Numerator = improper.Denominator;
                improper.Denominator = i;
            }
            if (d.Numerator == 0)
                for (int i = 0; i < d.Whole; i++)
                    res = res * improper;
            else
                res = (System.Convert.ToDecimal(System.Math.Pow(System.Convert.ToDouble(ToDecimal()), System.Convert.ToDouble(d.ToDecimal()))));
            return res;
        }


        public static Fraction operator +(Fraction f1, Fraction f2)
        {
            f1 = f1.ToImproper();
            f2 = f2.ToImproper();
            // Cross-multiplied signed numerator. Example: 1/2 + (-1/3) gives 3 - 2 = 1 over 6,
            // which is 1/6. The products can overflow long without being checked.
            long sign = f1.Sign * f1.Numerator * f2.Denominator + f2.Sign * f2.Numerator * f1.Denominator;
            return new Fraction(Math.Sign(sign), 0, Math.Abs(sign), f1.Denominator * f2.Denominator).Simplify();
        }

        public static Fraction operator -(Fraction f1, Fraction f2)
        {
            f1 = f1.ToImproper();
            f2 = f2.ToImproper();
            long sign = f1.Sign * f1.Numerator * f2.Denominator - f2.Sign * f2.Numerator * f1.Denominator;
            return new Fraction(Math.Sign(sign), 0, Math.Abs(sign), f1.Denominator * f2.Denominator).Simplify();
        }

        public static Fraction operator *(Fraction f1, Fraction f2)
        {
            f1 = f1.ToImproper();
            f2 = f2.ToImproper();
            // The result is always improper (Whole 0); callers that need a mixed number call
            // ToProper.
            return new Fraction(f1.Sign * f2.Sign, 0, f1.Numerator * f2.Numerator, f1.Denominator * f2.Denominator).Simplify();
        }

        public static Fraction operator /(Fraction f1, Fraction f2)
        {
            f1 = f1.ToImproper();
            f2 = f2.ToImproper();
            // Dividing by a zero-valued fraction makes the denominator 0, and the constructor
            // throws.
            return new Fraction(f1.Sign * f2.Sign, 0, f1.Numerator * f2.Denominator, f1.Denominator * f2.Numerator).Simplify();
        }

        public static implicit operator Fraction(int val)
        {
            return new Fraction(Math.Sign(val), Math.Abs(val), 0, 1);
        }

        public static implicit operator Fraction(long val)
        {
            return new Fraction(Math.Sign(val), Math.Abs(val), 0, 1);
        }

        /// <summary>
        /// Splits the invariant-culture text at the dot. Example: 12.345 becomes 12 345/1000, and
        /// -1.5 becomes -1 5/10. More than 18 places are rounded away, as a long holds no more.
        /// </summary>
        public static implicit operator Fraction(decimal val)
        {
            val = Math.Round(val, 18);
            //Create string of what u want there to be i.e. 12.345
            string str = val.ToString(CultureInfo.InvariantCulture);
            //Truncate val as long - 12
            long whole = (long)Math.Truncate(val);
            //Find position of "." in str, if there is none the value is a whole number
            int dotPos = str.IndexOf(".", System.StringComparison.Ordinal);
            if (dotPos < 0)
                return new Fraction(Math.Sign(val), Math.Abs(whole), 0, 1);
            //Num is what is after the dot, in str, 345
            string num = str.Substring(dotPos + 1);
            //Get number of decimal places after the dot, which is also length of num i.e. 3
            int placesAftDot = num.Length;

            //Rule for decending power multiplication...
            //12 345 / 10^3
            //Therefore
            //12 * 10^3 + 345 / 10^3 where 10^3 = 1000
            long numerator;
            if (!long.TryParse(num, out numerator))
                throw new ArgumentException("Unable to cast " + val.ToString(CultureInfo.InvariantCulture) + " to fraction.");
            // The digit count is taken from the text, so trailing zeros kept by decimal (1.50)
            // give 50/100.
            long denominator = (long)Math.Pow(10, placesAftDot);

            return new Fraction(Math.Sign(val), Math.Abs(whole), numerator, denominator) { DisplayDecimal = true };
        }

        public override string ToString()
        {
            var s = "";
            if (Sign < 0)
                s += "-";
            if (Whole != 0)
                s += Whole.ToString() + " ";
            s += Numerator + "/" + Denominator;
            return s;
        }

        public override string ToHTMLString(bool Trim = false)
        {
            if (IsVariable)
            {
                return Resource.FractionVariable;
            }

            var res = ToProper();
            string sign = res.Sign < 0 ? "-" : "";
            string whole = res.Whole != 0 ? res.Whole.ToString() : "";
            string openPar = (res.Sign < 0 ? Resource.OpenParenthesis : "");
            string closePar = (res.Sign < 0 ? Resource.CloseParenthesisPlain : "");
            // A zero value is rendered without a minus sign.
            if (whole == "" && res.Numerator == 0) sign = "";
            if (Trim)
                openPar = closePar = "";
            // ToDecimal also sets DisplayDecimal to true on this instance. Its sign is shown by sign.
            if (DisplayDecimal)
                return String.Format(Resource.WholePartHTMLTemplate, sign, Math.Abs(ToDecimal()), openPar, closePar);
            else
            {
                if (res.Numerator != 0)
                {
                    return String.Format(Resource.FractionHTMLTemplate, sign, whole, res.Numerator, res.Denominator, openPar,
                        closePar);
                }
                return String.Format(Resource.WholePartHTMLTemplate, sign, res.Whole != 0 ? res.Whole.ToString() : "0", openPar, closePar);
            }
        }

        public string ToJSON()
        {
            return String.Format("[{{ \"frac\":{{ \"Sign\": {0}, \"Whole\": {1},\"Numerator\": {2},\"Denominator\": {3} }}}}]", Sign, Whole, Numerator, Denominator);
        }

        /// <summary>
        /// Method to check equality between two fractions.
        /// </summary>
        /// <param name="f">Fraction to compare to.</param>
        /// <returns>True if equal, else false.</returns>
        public bool EqualsTo(Fraction f)
        {
            if (f == null)
                return false;
            // Equal when the difference reduces to zero; the sign is ignored because a zero
            // difference has no magnitude.
            return ((f - this).Whole == 0 && (f - this).Numerator == 0);
        }

        public decimal ToDecimal()
        {
            // Reading the value has a side effect: from then on the fraction renders as a decimal
            // in ToHTMLString.
            DisplayDecimal = true;
            // Example: 1 3/4 → (1*4+3)/4 = 1.75, and -1 3/4 gives -1.75.
            return (decimal)Sign * ((decimal)Whole * (decimal)Denominator + (decimal)Numerator) /
                   (decimal)Denominator;
        }
    }

    public static class FractionService
    {
        /// <summary>
        /// Accepts a whole number alone (any decimal, parsed with the current culture), or
        /// numerator and denominator both present, with or without a whole part. A single fraction
        /// part without the other is rejected.
        /// </summary>
        public static bool IsValidFraction(string Whole, string Denominator, string Numerator)
        {
            long temp;
            bool passes = true;
            if (!String.IsNullOrEmpty(Whole))
            {
                if (String.IsNullOrEmpty(Numerator) && String.IsNullOrEmpty(Denominator))
                {
                    //integer
                    decimal deciTemp;
                    return decimal.TryParse(Whole, out deciTemp);
                }
                if (!String.IsNullOrEmpty(Numerator) && !String.IsNullOrEmpty(Denominator))
                {
                    passes &= long.TryParse(Whole, out temp);
                    passes &= long.TryParse(Numerator, out temp);
                    passes &= long.TryParse(Denominator, out temp);
                    return passes;
                }
            }
            else
            {
                if (!String.IsNullOrEmpty(Numerator) && !String.IsNullOrEmpty(Denominator))
                {
                    passes &= long.TryParse(Numerator, out temp);
                    passes &= long.TryParse(Denominator, out temp);
                    return passes;
                }
            }
            return false;
        }

        public static Fraction FractionValue(string Whole, string Denominator, string Numerator)
        {
            if (!FractionService.IsValidFraction(Whole, Denominator, Numerator))
                return null;

            // The catch also covers a zero denominator from the constructor, returning null
            // instead of throwing.
            try
            {
                Fraction newValue;
                if (String.IsNullOrEmpty(Numerator))
                {
                    // A non-empty Denominator with an empty Numerator is already rejected above,
                    // so this branch only sees a whole number alone.
                    newValue = (Fraction)decimal.Parse(Whole);
                }
                else if (String.IsNullOrEmpty(Whole))
                {
                    newValue = new Fraction(1, 0, long.Parse(Numerator), long.Parse(Denominator));
                }
                else
                {
                    // The sign comes from the whole part, so -2 2/3 is -8/3.
                    long whole = long.Parse(Whole);
                    newValue = new Fraction(Math.Sign(whole), Math.Abs(whole), long.Parse(Numerator), long.Parse(Denominator));
                }
                return newValue;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Compares two fractions with one another
        /// </summary>
        /// <param name="a">Fraction a</param>
        /// <param name="b">Fraction b</param>
        /// <returns> sign of the fractions.
        ///             value greater than zero means number a is greater than b
        ///             value equal to zero means a is equal to b
        ///             value less than zero means a is less than b </returns>
        public static int CompareFrac(Fraction a, Fraction b)
        {
            // Sign is never 0, so equal fractions are found first.
            return a.EqualsTo(b) ? 0 : (int)(a - b).Sign;
        }
    }
}
