using System;

static partial class JavaLibraryConversion
{
	/// <summary>BigDecimal method call that becomes an operator: MethodNameModification's replacement (its fields are _g184-_g186).</summary>
	internal class _g183
	{
		private readonly MethodNameModification.MethodCallReplacement replacement;

		public _g183(string javaMethod, string op, int argCount) => replacement = new MethodNameModification.MethodCallReplacement(javaMethod, op, argCount);

		/// <summary>Rewrites "expr.method(arg)" following the expression into "expr op arg" ("op expr" for no argument).</summary>
		public void _g187(ref string line, string expression, ref int expressionStart, ref int expressionEnd) => replacement.ReplaceMethodCall(ref line, expressionEnd, expression, ref expressionStart, ref expressionEnd);
	}

	/// <summary>BigInteger method call that becomes an operator: the functional conversion's FunctionReplacement.</summary>
	internal sealed class _g188
	{
		private readonly FunctionReplacement replacement;

		public _g188(string javaMethod, string op, int argCount) => replacement = new FunctionReplacement(javaMethod, op, argCount);

		/// <summary>Rewrites "expr.method(arg)" with the member call starting at memberStart (after an inserted ".Value").</summary>
		public void _g189(ref string line, int memberStart, string expression, ref int expressionStart, ref int expressionEnd)
		{
			string original = line;
			replacement.Apply(ref line, expression, ref expressionStart, ref memberStart);
			// The reference check tells whether Apply produced a new line; expressionEnd moves to
			// memberStart only then, and otherwise keeps its old value.
			if (!ReferenceEquals(original, line))
				expressionEnd = memberStart;
		}
	}
}

/// <summary>Java library type and the .NET type it maps to.</summary>
internal sealed class _g2109
{
	private readonly string javaFullName;
	private readonly string className;
	private readonly string dotNetName;

	public _g2109(string packageName, string javaFullName, string className, string dotNetName)
	{
		this.javaFullName = javaFullName;
		this.className = className;
		this.dotNetName = dotNetName;
	}

	public string _g2113(string javaTypeName)
	{
		// Both the fully qualified Java name and the simple class name map to the .NET name; any
		// other name comes back unchanged.
		return javaTypeName == javaFullName || javaTypeName == className ? dotNetName : javaTypeName;
	}

	public void _g2114(ref string code)
	{
		// The lookarounds require whole qualified names: a preceding word character or dot, or a
		// following word character, blocks the match, so java.util.List leaves
		// java.util.ListIterator alone. Escape is needed because the dots are regex
		// metacharacters.
		code = System.Text.RegularExpressions.Regex.Replace(code, @"(?<![\w.])" + System.Text.RegularExpressions.Regex.Escape(javaFullName) + @"(?!\w)", dotNetName);
	}
}
