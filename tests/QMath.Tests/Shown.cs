/*
 * Supplies an exact Rational type and a small recursive-descent reader, which the tests use to
 * recompute values without relying on Fraction. Shown tokenizes the text once. Sum, Product,
 * Power, Signed and Primary then each call the next method for operators that bind tighter, all
 * moving one shared index, at, through the token list. Value requires every token to be read, and
 * Holds compares the two sides of an equation for a given x.
 */
using System;
using System.Collections.Generic;
using System.Numerics;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using PCLMath;

namespace QMath.Tests
{
    /// <summary>
    /// An exact rational number, independent of PCLMath.Fraction, to check answers against.
    /// </summary>
    public readonly struct Rational : IEquatable<Rational>
    {
        public readonly BigInteger N, D;

        /// <summary>
        /// Keeps every value reduced with a positive denominator, so Equals and GetHashCode can
        /// compare fields. For example, (6, -8) gives g = 2 • -1 = -2 and hence -3/4, while (0, 5)
        /// gives 0/1.
        /// </summary>
        public Rational(BigInteger n, BigInteger d)
        {
            if (d.IsZero) throw new DivideByZeroException();
            var g = BigInteger.GreatestCommonDivisor(n, d) * d.Sign;
            N = n / g;
            D = d / g;
        }

        public static implicit operator Rational(long n) => new Rational(n, 1);
        public static Rational operator +(Rational a, Rational b) => new Rational(a.N * b.D + b.N * a.D, a.D * b.D);
        public static Rational operator -(Rational a, Rational b) => new Rational(a.N * b.D - b.N * a.D, a.D * b.D);
        public static Rational operator *(Rational a, Rational b) => new Rational(a.N * b.N, a.D * b.D);
        /// <summary>
        /// A zero divisor gives a zero denominator, so the constructor throws
        /// DivideByZeroException.
        /// </summary>
        public static Rational operator /(Rational a, Rational b) => new Rational(a.N * b.D, a.D * b.N);

        /// <summary>
        /// Raises N and D to |e| and inverts the result for a negative exponent. For example, 2^-2
        /// gives p = 4/1 and then 1/4; e = 0 gives 1/1; and 0^-1 throws on the inversion.
        /// </summary>
        public Rational Pow(Rational e)
        {
            if (e.D != 1) throw new ArgumentException("whole exponents only");
            var p = new Rational(BigInteger.Pow(N, (int)BigInteger.Abs(e.N)), BigInteger.Pow(D, (int)BigInteger.Abs(e.N)));
            return e.N < 0 ? 1 / p : p;
        }

        /// <summary>
        /// The value of a fraction as FractionAnswer and MultiFracAnswer hold it.
        /// </summary>
        public static Rational Of(long sign, long whole, long numerator, long denominator) =>
            new Rational((sign < 0 ? -1 : 1) * ((BigInteger)whole * denominator + numerator), denominator);

        /// <summary>
        /// Only a negative Sign flips the value, and the whole part is folded into the numerator:
        /// sign -1, whole 2 and 3/4 give -(2•4 + 3)/4 = -11/4.
        /// </summary>
        public static Rational Of(Fraction f) => Of(f.Sign, f.Whole, f.Numerator, f.Denominator);

        /// <summary>
        /// Reads only the first element of the JSON array and its frac object; any later elements
        /// are ignored.
        /// </summary>
        public static Rational OfJson(string fractionAnswer)
        {
            var frac = JArray.Parse(fractionAnswer)[0]["frac"];
            return Of((long)frac["Sign"], (long)frac["Whole"], (long)frac["Numerator"], (long)frac["Denominator"]);
        }

        public bool Equals(Rational other) => N == other.N && D == other.D;
        public override bool Equals(object obj) => obj is Rational r && Equals(r);
        public override int GetHashCode() => HashCode.Combine(N, D);
        public override string ToString() => D == 1 ? N.ToString() : N + "/" + D;
    }

    /// <summary>
    /// Reads a statement as the learner sees it (the stand-in's text of its HTML, or its plain
    /// text) and computes it: + - • ÷ and / for a stacked fraction, ^, brackets, mixed numbers
    /// such as 2 3/4, decimals, and x.
    /// </summary>
    public sealed class Shown
    {
        readonly List<string> tokens = new List<string>();
        /// <summary>
        /// Index of the next unread token, shared by every parsing method.
        /// </summary>
        int at;
        Rational x;

        Shown(string text)
        {
            // A digit run with an optional . or , part is one token, and so is each operator or
            // other non-space character; whitespace is dropped, so 2 3/4 becomes 2, 3, /, 4.
            foreach (Match m in Regex.Matches(text, @"\d+(?:[.,]\d+)?|[-+•÷/^()xX=]|\S"))
            {
                tokens.Add(m.Value);
            }
        }

        public static Rational Value(string text, Rational x = default)
        {
            var s = new Shown(text) { x = x };
            var value = s.Sum();
            // Leftover tokens mean the text was not a single expression, and the message lists
            // them.
            if (s.at != s.tokens.Count) throw new FormatException("Unread: " + string.Join(" ", s.tokens.GetRange(s.at, s.tokens.Count - s.at)));
            return value;
        }

        /// <summary>
        /// Whether the equation shown holds for this x.
        /// </summary>
        public static bool Holds(string equation, Rational x)
        {
            // Anything other than exactly one = gives false instead of an error.
            var sides = equation.Split('=');
            return sides.Length == 2 && Value(sides[0], x).Equals(Value(sides[1], x));
        }

        /// <summary>
        /// Returns an empty string past the end, so the operator loops stop there.
        /// </summary>
        string Peek => at < tokens.Count ? tokens[at] : "";

        Rational Sum()
        {
            var value = Product();
            while (Peek == "+" || Peek == "-")
            {
                value = tokens[at++] == "+" ? value + Product() : value - Product();
            }
            return value;
        }

        Rational Product()
        {
            var value = Power();
            // •, ÷ and / share one level and associate to the left; a / that sits directly between
            // two whole numbers is taken by Primary instead.
            while (Peek == "•" || Peek == "÷" || Peek == "/")
            {
                value = tokens[at++] == "•" ? value * Power() : value / Power();
            }
            return value;
        }

        Rational Power()
        {
            var value = Signed();
            // The ++at > 0 test only steps past ^. The exponent is parsed by Power again, so 2^3^2
            // is 2^9. Because the base comes from Signed, -2^2 reads as (-2)^2 = 4.
            return Peek == "^" && ++at > 0 ? value.Pow(Power()) : value;
        }

        /// <summary>
        /// Unary minus binds tighter than ^ and can repeat, so --3 is 3.
        /// </summary>
        Rational Signed() => Peek == "-" && ++at > 0 ? 0 - Signed() : Primary();

        Rational Primary()
        {
            // Reading past the last token throws ArgumentOutOfRangeException from the list.
            var token = tokens[at++];
            if (token == "(")
            {
                var value = Sum();
                if (tokens[at++] != ")") throw new FormatException("Unclosed bracket");
                return value;
            }
            if (token == "x" || token == "X")
            {
                return x;
            }
            // A decimal keeps its digits over a power of ten, so 12.345 gives 12345/1000 and 1,5
            // gives 15/10; any other unrecognized token makes long.Parse throw FormatException.
            var parts = token.Split('.', ',');
            var result = parts.Length == 1 ? long.Parse(token)
                : new Rational(BigInteger.Parse(parts[0] + parts[1]), BigInteger.Pow(10, parts[1].Length));
            // A whole number followed by a/b is a mixed number; a/b alone is one number.
            if (IsWhole(token) && IsWhole(Peek) && at + 2 < tokens.Count && tokens[at + 1] == "/" && IsWhole(tokens[at + 2]))
            {
                // 2 3/4 gives 2 + 3/4 = 11/4, and a leading minus handled by Signed then negates
                // the whole mixed number.
                result = result + new Rational(long.Parse(tokens[at]), long.Parse(tokens[at + 2]));
                at += 3;
            }
            else if (IsWhole(token) && Peek == "/" && at + 1 < tokens.Count && IsWhole(tokens[at + 1]))
            {
                // Taking a/b here makes it bind tighter than ÷, so 6 ÷ 1/2 gives 12 and not (6 ÷
                // 1)/2 = 3.
                result = new Rational(long.Parse(token), long.Parse(tokens[at + 1]));
                at += 2;
            }
            return result;
        }

        /// <summary>
        /// Accepts digits only, so a decimal never starts a mixed number or a fraction.
        /// </summary>
        static bool IsWhole(string token) => Regex.IsMatch(token, @"^\d+$");
    }
}
