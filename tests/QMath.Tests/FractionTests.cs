/*
 * Tests PCLMath.Fraction by turning each result into an exact Rational through R, so a result
 * counts as right whatever mixed or unreduced form it keeps. It covers arithmetic, powers,
 * conversions, HTML text and the FractionService entry helpers. Constructor arguments are read in
 * the order sign, whole, numerator, denominator, the same order Rational.Of reads the properties.
 */
using System;
using PCLMath;
using Xunit;
using static QMath.Console.Program;

namespace QMath.Tests
{
    public class FractionTests
    {
        static Rational R(Fraction f) => Rational.Of(f);

        [Fact]
        public void ArithmeticKeepsSignsAndReducesResults()
        {
            var half = new Fraction(1, 0, 1, 2);
            var third = new Fraction(1, 0, 1, 3);

            // 1/2 + (-1/3) = 3/6 - 2/6 = 1/6; a sign argument of -1 makes the fraction negative.
            Assert.Equal(new Rational(1, 6), R(half + new Fraction(-1, 0, 1, 3)));
            Assert.Equal(new Rational(-1, 4), R(half - new Fraction(1, 0, 3, 4)));
            // 2 1/2 is 5/2, and 5/2 • (-2/5) = -1, so a mixed number times a negative proper
            // fraction must come out as -1/1.
            Assert.Equal(new Rational(-1, 1), R(new Fraction(1, 2, 1, 2) * new Fraction(-1, 0, 2, 5)));
            Assert.Equal(new Rational(3, 2), R(half / third));
            // Reading the fields instead of R shows that the sum is stored reduced: 1/3 + 1/3
            // gives 2/3, not 6/9.
            var sum = third + third;
            Assert.Equal(2, sum.Numerator);
            Assert.Equal(3, sum.Denominator);
            Assert.True(half.EqualsTo(new Fraction(1, 0, 2, 4)));
            Assert.False(half.EqualsTo(third));
            // EqualsTo compares values across forms, such as 1/2 against 2/4, and returns false
            // for null instead of throwing.
            Assert.False(half.EqualsTo(null));
            // xUnit's Assert.Throws matches the exact type, so dividing by a zero-valued fraction
            // must throw System.Exception itself, not a subclass.
            Assert.Throws<Exception>(() => half / new Fraction(1, 0, 0, 1));
        }

        [Fact]
        public void PowRaisesByWholeExponentsOfEitherSign()
        {
            Assert.Equal(new Rational(4, 9), R((Fraction)new Fraction(1, 0, 2, 3).Pow((Fraction)2)));
            // A negative exponent inverts the result: 2^-2 = 1/2^2 = 1/4.
            Assert.Equal(new Rational(1, 4), R((Fraction)((Fraction)2).Pow((Fraction)(-2))));
            Assert.Equal(new Rational(-8, 1), R((Fraction)((Fraction)(-2)).Pow((Fraction)3)));
            Assert.Equal(new Rational(1, 1), R((Fraction)((Fraction)7).Pow((Fraction)0)));
            // 0^0 must raise exactly ArithmeticException, while 7^0 above gives 1.
            Assert.Throws<ArithmeticException>(() => ((Fraction)0).Pow((Fraction)0));
            // Fractional exponents are accepted: 4^(1/2) = 2, and 0^(1/2) = 0.
            Assert.Equal(new Rational(2, 1), R((Fraction)((Fraction)4).Pow(new Fraction(1, 0, 1, 2))));
            Assert.Equal(new Rational(0, 1), R((Fraction)((Fraction)0).Pow(new Fraction(1, 0, 1, 2))));
        }

        [Fact]
        public void ConvertsBetweenMixedImproperAndDecimalForms()
        {
            // -2 3/4 becomes whole 0 with numerator 2•4 + 3 = 11 over 4, and the sign stays in
            // Sign.
            var improper = new Fraction(-1, 2, 3, 4).ToImproper();
            Assert.Equal((-1L, 0L, 11L, 4L), (improper.Sign, improper.Whole, improper.Numerator, improper.Denominator));
            var proper = new Fraction(1, 0, 11, 4).ToProper();
            Assert.Equal((2L, 3L, 4L), (proper.Whole, proper.Numerator, proper.Denominator));

            var f = new Fraction(1, 0, 6, 8);
            // Simplify reduces in place and returns the same instance, so f itself reads 3/4
            // afterwards.
            Assert.Same(f, f.Simplify());
            Assert.Equal((3L, 4L), (f.Numerator, f.Denominator));

            Assert.Equal(new Rational(12345, 1000), R(12.345m));
            Assert.Equal(new Rational(-7, 1), R(-7m));
            Assert.Equal(new Rational(-3, 2), R(-1.5m));
            // 1m/3m holds 28 threes but the expected value has 18, so the decimal-to-Fraction
            // conversion keeps only 18 decimal places.
            Assert.Equal(new Rational(333333333333333333, 1000000000000000000), R(1m / 3m));
            Assert.Equal(1.75m, new Fraction(1, 1, 3, 4).ToDecimal());
            Assert.Equal(-1.75m, new Fraction(-1, 1, 3, 4).ToDecimal());
            // ToJSON must produce the array that Rational.OfJson reads, with the value under the
            // first element's frac key.
            Assert.Equal(new Rational(-11, 4), Rational.OfJson(new Fraction(-1, 2, 3, 4).ToJSON()));
            Assert.Throws<Exception>(() => new Fraction(1, 1, 1, 0));
        }

        [Fact]
        public void HtmlShowsTheMinusOfANegativeProperFractionButNotOfZero()
        {
            Assert.Equal("-3/4", Plain(new Fraction(-1, 0, 3, 4).ToHTMLString(true)));
            Assert.Equal("(-3/4)", Plain(new Fraction(-1, 0, 3, 4).ToHTMLString(false)));
            Assert.Equal("-2 3/4", Plain(new Fraction(-1, 2, 3, 4).ToHTMLString(true)));
            // A zero numerator with sign -1 must print a plain 0, without a minus.
            Assert.Equal("0", Plain(new Fraction(-1, 0, 0, 5).ToHTMLString(true)));
            Assert.Equal("2.5", Plain(((Fraction)2.5m).ToHTMLString(true)));
            Assert.Equal("-2.5", Plain(((Fraction)(-2.5m)).ToHTMLString(true)));
        }

        [Fact]
        public void FractionServiceReadsWholeFractionAndMixedEntries()
        {
            // The arguments are whole part, denominator and numerator. A whole number alone, or
            // both fraction parts, is valid; one fraction part without the other, non-numeric text
            // or all-empty input is not.
            Assert.True(FractionService.IsValidFraction("3", "", ""));
            Assert.True(FractionService.IsValidFraction("", "4", "3"));
            Assert.True(FractionService.IsValidFraction("1", "4", "3"));
            Assert.False(FractionService.IsValidFraction("1", "4", ""));
            Assert.False(FractionService.IsValidFraction("", "", "3"));
            Assert.False(FractionService.IsValidFraction("a", "", ""));
            Assert.False(FractionService.IsValidFraction("", "", ""));

            Assert.Equal(new Rational(2, 1), R(FractionService.FractionValue("2", "", "")));
            Assert.Equal(new Rational(3, 4), R(FractionService.FractionValue("", "4", "3")));
            // The minus on the whole part applies to the whole mixed number: -(2 + 2/3) = -8/3.
            Assert.Equal(new Rational(-8, 3), R(FractionService.FractionValue("-2", "3", "2")));
            Assert.Equal(new Rational(7, 3), R(FractionService.FractionValue("2", "3", "1")));
            // A zero denominator or non-numeric text gives null instead of throwing.
            Assert.Null(FractionService.FractionValue("", "0", "1"));
            Assert.Null(FractionService.FractionValue("x", "", ""));

            // CompareFrac returns a positive result when the first fraction is larger, a negative
            // one when it is smaller, and zero for equal values in different forms.
            Assert.True(FractionService.CompareFrac(new Fraction(1, 0, 1, 2), new Fraction(1, 0, 1, 3)) > 0);
            Assert.True(FractionService.CompareFrac(new Fraction(1, 0, 1, 3), new Fraction(1, 0, 1, 2)) < 0);
            Assert.Equal(0, FractionService.CompareFrac(new Fraction(1, 0, 1, 2), new Fraction(1, 0, 2, 4)));
        }
    }
}
