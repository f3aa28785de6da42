/// <summary>Checks the parameter list of a Java setter that is to become a property setter.</summary>
internal static class JSetterParameterHelper
{
	// a setter call becomes a property assignment only with exactly one argument
	public static bool ParameterListValid(ref string javaCode, string className, string methodName, string javaPropertyName)
	{
		// With no property name there is nothing to assign to, so the call is left unchanged.
		if (javaPropertyName.Length == 0)
		{
			return false;
		}

		int nameIndex = StringHelper.IndexOfWord(javaCode, methodName, 0, true);
		if (nameIndex < 0)
		{
			return false;
		}

		// The parameter list is the first parenthesis after the name; an unbalanced one rejects
		// the call.
		int paramsStart = javaCode.IndexOf('(', nameIndex + methodName.Length);
		int paramsEnd = paramsStart > -1 ? BracketParser.GetClosingParenthesesOrBracketOrBrace(javaCode, paramsStart) : -1;
		if (paramsEnd < 0)
		{
			return false;
		}

		string parameterList = BracketParser.GetAreaBetween(javaCode, paramsStart, paramsEnd);
		// Empty lists and lists with more than one top-level argument stay method calls.
		if (parameterList.Trim().Length == 0 || TextParser.Split(parameterList, ',', false).Count != 1)
		{
			return false;
		}

		// the call "setName(value)" becomes the assignment "Name = value" (the caller renames the property)
		javaCode = javaCode.Substring(0, nameIndex) + javaPropertyName + " = " + parameterList.Trim() + javaCode.Substring(paramsEnd + 1);
		// Example: "obj.setName(x);" with property "Name" gives "obj.Name = x;"; text after the
		// closing parenthesis is kept.
		return true;
	}
}
