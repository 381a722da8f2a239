using System.Collections.Generic;

namespace PCLMath
{
	/// <summary>
	/// Integer codes for operators and brackets; they key both symbol tables and are compared
	/// against Operation.operation when rendering.
	/// </summary>
	public static class Constants
	{
		public const int minus = 1;
		public const int plus = 2;
		public const int mul = 3;
		public const int div = 4;
		public const int open = 5;
		public const int close = 6;
		public const int power = 7;

		public static Dictionary<int, string> Operations = new Dictionary<int, string> { 
			{ minus, "-" }, 
			{ plus, "+" }, 
			{ mul, "•" }, 
			{ div, "÷" }, 
			{ open, "(" },
			{ close, ")" },
			{ power, "^" }
		};

		/// <summary>
		/// Power maps to an empty string because exponents are shown by raising the exponent with
		/// sup tags instead of a caret.
		/// </summary>
		public static Dictionary<int, string> HTMLOperations = new Dictionary<int, string> { 
			{ minus, "-" }, 
			{ plus, "+" }, 
			{ mul, "•" }, 
			{ div, "÷" }, 
			{ open, "(" },
			{ close, ")" },
			{ power, "" }
		};

		/**
		 * An operand in an expression, such as drag & drop zone in a visualized object, when no value is set.
		 */
		public static Member ZeroMember = new Member
		{
			Factor = 0,
			isVariable = false,
			Value = 0
		};

	}
}
