/*
 * Converts Java-style get, is and set accessor methods into C# properties and indexers. The
 * CreateOrMark*PropertyCandidate methods rewrite one occurrence of such a name inside raw Java
 * text. They strip the prefix and, for getters, the empty argument list, then apply renames and
 * keyword escaping. CreateProperty decides whether a method header qualifies and appends a
 * kind-specific marker plus the Java method name to the caller's string. ConvertToProperty later
 * reads that marker, rewrites the header, and merges the getter and setter bodies, found through
 * markers in trailing comments, into one property block. InterfaceContains is static state that
 * persists across calls until ClearInterfaceContains empties it.
 */
using System.Collections.Generic;

internal static partial class JMethodPropertyGetterSetterHelper
{
	/// <summary>
	/// Placeholder name a getter carries when it stands for an indexer; IsPropertyCandidate and
	/// CreateProperty let it take parameters, and ConvertToProperty rewrites its header to the
	/// this[...] form.
	/// </summary>
	public const string GetIndexerName = "getJavaToCSharpIndexer";
	/// <summary>
	/// Placeholder name of an indexer setter; it may take more than one parameter, the first being
	/// the index and the second the value.
	/// </summary>
	public const string SetIndexerName = "setJavaToCSharpIndexer";

	/// <summary>
	/// Markers appended by CreateProperty before the Java method name, one get/set pair per method
	/// kind (normal, abstract, interface); ConvertToProperty tests them with Contains in a fixed
	/// else-if order, so only the first match counts.
	/// </summary>
	private const string JavaPropertyGetMarker = "javaToCSharpTempPropertyGet";
	private const string JavaPropertySetMarker = "javaToCSharpTempPropertySet";
	private const string JavaAbstractPropertyGetMarker = "javaToCSharpTempAbstractPropertyGet";
	private const string JavaAbstractPropertySetMarker = "javaToCSharpTempAbstractPropertySet";
	private const string JavaInterfacePropertyGetMarker = "javaToCSharpTempInterfacePropertyGet";
	private const string JavaInterfacePropertySetMarker = "javaToCSharpTempInterfacePropertySet";

	/// <summary>
	/// Maps a class name to the property names registered for it; ConvertToProperty consults it
	/// only when JavaAutoProperties is on, to decide whether a property may collapse.
	/// </summary>
	private static readonly Dictionary<string, List<string>> InterfaceContains = new Dictionary<string, List<string>>();

	/// <summary>
	/// Empties the per-class registry used by the auto-property checks in ConvertToProperty.
	/// </summary>
	public static void ClearInterfaceContains()
	{
		InterfaceContains.Clear();
	}

	public static void SetInterfaceContains(string propertyName, string className)
	{
		// TryAdd keeps an existing list in place, so repeated calls for one class accumulate
		// names; a name added twice is stored twice, which the Contains lookup tolerates.
		InterfaceContains.TryAdd(className, new List<string>());
		InterfaceContains[className].Add(propertyName);
	}

	private static bool IsInInterface(string className, string propertyName)
	{
		// False both when the class was never registered and when the name is missing; the
		// ContainsKey test keeps the indexer from throwing KeyNotFoundException.
		return InterfaceContains.ContainsKey(className) && InterfaceContains[className].Contains(propertyName);
	}

	/// <summary>
	/// Rewrites a getter name at classTypeDeclPos in raw Java text into its C# property name,
	/// dropping the prefix and the empty argument list, e.g. 'getName()' becomes 'Name'. Returns
	/// true only when it rewrote something; on false javaCode is unchanged.
	/// </summary>
	public static bool CreateOrMarkGetPropertyCandidate(ref string javaCode, int classTypeDeclPos)
	{
		if (classTypeDeclPos > 0)
		{
			// A letter, digit or underscore just before the position means the match sits inside a
			// longer identifier, e.g. the 'getName' inside 'targetName', so it is rejected.
			if (JClassInterfaceEnumHelper.IsLetterUnderscoreDigit(javaCode[classTypeDeclPos - 1]) || char.IsDigit(javaCode[classTypeDeclPos - 1]) || javaCode[classTypeDeclPos - 1] == '_')
			{
				return false;
			}
		}

		// Camel-case form: the character right after 'get' must be upper case, so words like
		// 'getter' fall through to the underscore test and then fail. The bound check keeps that
		// index inside the string.
		if (classTypeDeclPos + "get".Length < javaCode.Length && char.IsUpper(javaCode[classTypeDeclPos + "get".Length]))
		{
			string methodName = JClassInterfaceEnumHelper.GetTextNameWithType(javaCode, classTypeDeclPos);

			// Only a name followed, after optional whitespace, by '(' is treated as a method.
			if (TextParser.GetNonWhiteSpaceChar(javaCode, classTypeDeclPos + methodName.Length) == '(')
			{
				int paramsStart = javaCode.IndexOf('(', classTypeDeclPos + methodName.Length);
				// -1 means the parenthesis never closes, and the text is left as it is.
				int paramsEnd = BracketParser.GetClosingParenthesesOrBracketOrBrace(javaCode, paramsStart);

				if (paramsEnd > -1)
				{
					string parameterList = BracketParser.GetAreaBetween(javaCode, paramsStart, paramsEnd);

					// Only parameterless getters are converted; a getter with arguments stays a
					// method.
					if (parameterList.Length == 0)
					{
						// remove the parameter list and "get"
						javaCode = javaCode.Remove(paramsStart, 1 + paramsEnd - paramsStart);
						// The parentheses are cut before the prefix because they lie after it;
						// removing the prefix first would shift paramsStart and paramsEnd by
						// three.
						javaCode = javaCode.Remove(classTypeDeclPos, "get".Length);

						// Name as it now stands at classTypeDeclPos; its length tells how many
						// characters a rename must replace.
						string javaPropertyName = methodName.Substring("get".Length);

						// The final name is prefix-stripped, possibly renamed through
						// JPropertyRenames, and '@'-escaped when it is a C# keyword, e.g.
						// 'get_class' leaves 'class' in the text and, with no rename, becomes
						// '@class'.
						string propertyNameFinal = GetJavaToCSharpPropertyName(methodName, JMethodTypeEnum.Get);
						propertyNameFinal = ToCSharpPropertyNameWithoutKeywords(propertyNameFinal);

						if (propertyNameFinal != javaPropertyName)
						{
							// Overwrites only the javaPropertyName.Length characters now at
							// classTypeDeclPos.
							javaCode = TextHelper.ReplaceAtArea(javaCode, classTypeDeclPos, javaPropertyName.Length, propertyNameFinal);
						}

						return true;
					}
				}
			}

		}
		else if (classTypeDeclPos + "get_".Length < javaCode.Length && javaCode[classTypeDeclPos + "get".Length] == '_')
		{
			// Underscore form such as 'get_name()': the same steps with the four-character 'get_'
			// prefix, and no case test on the character after the underscore.
			string methodName = JClassInterfaceEnumHelper.GetTextNameWithType(javaCode, classTypeDeclPos);

			if (TextParser.GetNonWhiteSpaceChar(javaCode, classTypeDeclPos + methodName.Length) == '(')
			{
				int paramsStart = javaCode.IndexOf('(', classTypeDeclPos + methodName.Length);
				int paramsEnd = BracketParser.GetClosingParenthesesOrBracketOrBrace(javaCode, paramsStart);

				if (paramsEnd > -1)
				{
					string parameterList = BracketParser.GetAreaBetween(javaCode, paramsStart, paramsEnd);

					if (parameterList.Length == 0)
					{
						// remove the parameter list and "get_"
						javaCode = javaCode.Remove(paramsStart, 1 + paramsEnd - paramsStart);
						// Again the parentheses go first so the prefix offset stays valid.
						javaCode = javaCode.Remove(classTypeDeclPos, "get_".Length);

						string javaPropertyName = methodName.Substring("get_".Length);

						string propertyNameFinal = GetJavaToCSharpPropertyName(methodName, JMethodTypeEnum.Get);
						propertyNameFinal = ToCSharpPropertyNameWithoutKeywords(propertyNameFinal);

						if (propertyNameFinal != javaPropertyName)
						{
							javaCode = TextHelper.ReplaceAtArea(javaCode, classTypeDeclPos, javaPropertyName.Length, propertyNameFinal);
						}

						return true;
					}
				}
			}

		}

		// Reached when the position holds no get-prefixed name, the name is not followed by '(',
		// the parentheses don't close, or arguments are present.
		return false;
	}

	/// <summary>
	/// Same procedure as CreateOrMarkGetPropertyCandidate for the 'is' and 'is_' prefixes, e.g.
	/// 'isEmpty()' becomes 'Empty'.
	/// </summary>
	public static bool CreateOrMarkIsPropertyCandidate(ref string javaCode, int classTypeDeclPos)
	{
		if (classTypeDeclPos > 0)
		{
			if (JClassInterfaceEnumHelper.IsLetterUnderscoreDigit(javaCode[classTypeDeclPos - 1]) || char.IsDigit(javaCode[classTypeDeclPos - 1]) || javaCode[classTypeDeclPos - 1] == '_')
			{
				return false;
			}
		}

		// An upper-case letter must follow 'is', so words like 'isolate' are not taken for boolean
		// accessors.
		if (classTypeDeclPos + "is".Length < javaCode.Length && char.IsUpper(javaCode[classTypeDeclPos + "is".Length]))
		{
			string methodName = JClassInterfaceEnumHelper.GetTextNameWithType(javaCode, classTypeDeclPos);

			if (TextParser.GetNonWhiteSpaceChar(javaCode, classTypeDeclPos + methodName.Length) == '(')
			{
				int paramsStart = javaCode.IndexOf('(', classTypeDeclPos + methodName.Length);
				int paramsEnd = BracketParser.GetClosingParenthesesOrBracketOrBrace(javaCode, paramsStart);

				if (paramsEnd > -1)
				{
					string parameterList = BracketParser.GetAreaBetween(javaCode, paramsStart, paramsEnd);

					// Parameterless only; 'isValid(x)' stays a method.
					if (parameterList.Length == 0)
					{
						// remove the parameter list and "is"
						javaCode = javaCode.Remove(paramsStart, 1 + paramsEnd - paramsStart);
						javaCode = javaCode.Remove(classTypeDeclPos, "is".Length);

						string javaPropertyName = methodName.Substring("is".Length);

						// Passing the Is type strips the prefix only while
						// Options.Instance.JavaIsProperties is set; otherwise
						// GetJavaToCSharpPropertyName returns an empty string.
						string propertyNameFinal = GetJavaToCSharpPropertyName(methodName, JMethodTypeEnum.Is);
						propertyNameFinal = ToCSharpPropertyNameWithoutKeywords(propertyNameFinal);

						if (propertyNameFinal != javaPropertyName)
						{
							javaCode = TextHelper.ReplaceAtArea(javaCode, classTypeDeclPos, javaPropertyName.Length, propertyNameFinal);
						}

						return true;
					}
				}
			}

		}
		else if (classTypeDeclPos + "is_".Length < javaCode.Length && javaCode[classTypeDeclPos + "is".Length] == '_')
		{
			// 'is_' form, e.g. 'is_open()' becomes 'open', with the three-character prefix removed
			// after the parentheses.
			string methodName = JClassInterfaceEnumHelper.GetTextNameWithType(javaCode, classTypeDeclPos);

			if (TextParser.GetNonWhiteSpaceChar(javaCode, classTypeDeclPos + methodName.Length) == '(')
			{
				int paramsStart = javaCode.IndexOf('(', classTypeDeclPos + methodName.Length);
				int paramsEnd = BracketParser.GetClosingParenthesesOrBracketOrBrace(javaCode, paramsStart);

				if (paramsEnd > -1)
				{
					string parameterList = BracketParser.GetAreaBetween(javaCode, paramsStart, paramsEnd);

					if (parameterList.Length == 0)
					{
						// remove the parameter list and "is_"
						javaCode = javaCode.Remove(paramsStart, 1 + paramsEnd - paramsStart);
						javaCode = javaCode.Remove(classTypeDeclPos, "is_".Length);

						string javaPropertyName = methodName.Substring("is_".Length);

						string propertyNameFinal = GetJavaToCSharpPropertyName(methodName, JMethodTypeEnum.Is);
						propertyNameFinal = ToCSharpPropertyNameWithoutKeywords(propertyNameFinal);

						if (propertyNameFinal != javaPropertyName)
						{
							javaCode = TextHelper.ReplaceAtArea(javaCode, classTypeDeclPos, javaPropertyName.Length, propertyNameFinal);
						}

						return true;
					}
				}
			}

		}

		return false;
	}

	/// <summary>
	/// Renames a setter at classTypeDeclPos. Unlike the getter variants it cuts no parameter list
	/// itself; checking, and any rewriting of the arguments, is left to
	/// JSetterParameterHelper.ParameterListValid, which gets javaCode by reference and may change
	/// it before the rename.
	/// </summary>
	public static bool CreateOrMarkSetPropertyCandidate(ref string javaCode, int classTypeDeclPos, string className)
	{
		if (classTypeDeclPos > 0)
		{
			if (JClassInterfaceEnumHelper.IsLetterUnderscoreDigit(javaCode[classTypeDeclPos - 1]) || char.IsDigit(javaCode[classTypeDeclPos - 1]) || javaCode[classTypeDeclPos - 1] == '_')
			{
				return false;
			}
		}

		// 'setName' form; the character after 'set' must be upper case, which excludes words like
		// 'settle'.
		if (classTypeDeclPos + "set".Length < javaCode.Length && char.IsUpper(javaCode[classTypeDeclPos + "set".Length]))
		{
			string methodName = JClassInterfaceEnumHelper.GetTextNameWithType(javaCode, classTypeDeclPos);

			// Taken from the text before ParameterListValid may modify javaCode.
			string javaPropertyName = methodName.Substring("set".Length);

			// A rejected parameter list leaves the name alone and reports no candidate.
			if (!JSetterParameterHelper.ParameterListValid(ref javaCode, className, methodName, javaPropertyName))
			{
				return false;
			}

			string propertyNameFinal = GetJavaToCSharpPropertyName(methodName, JMethodTypeEnum.Set);
			propertyNameFinal = ToCSharpPropertyNameWithoutKeywords(propertyNameFinal);

			if (propertyNameFinal != javaPropertyName)
			{
				// Overwrites javaPropertyName.Length characters starting at classTypeDeclPos with
				// the possibly renamed, keyword-escaped name.
				javaCode = TextHelper.ReplaceAtArea(javaCode, classTypeDeclPos, javaPropertyName.Length, propertyNameFinal);
			}

			return true;
		}
		else if (classTypeDeclPos + "set_".Length < javaCode.Length && javaCode[classTypeDeclPos + "set".Length] == '_')
		{
			// 'set_' form, e.g. 'set_name', handled the same way with the four-character prefix.
			string methodName = JClassInterfaceEnumHelper.GetTextNameWithType(javaCode, classTypeDeclPos);

			string javaPropertyName = methodName.Substring("set_".Length);

			if (!JSetterParameterHelper.ParameterListValid(ref javaCode, className, methodName, javaPropertyName))
			{
				return false;
			}

			string propertyNameFinal = GetJavaToCSharpPropertyName(methodName, JMethodTypeEnum.Set);
			propertyNameFinal = ToCSharpPropertyNameWithoutKeywords(propertyNameFinal);

			if (propertyNameFinal != javaPropertyName)
			{
				javaCode = TextHelper.ReplaceAtArea(javaCode, classTypeDeclPos, javaPropertyName.Length, propertyNameFinal);
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Classifies a name by prefix, testing get, get_, is, is_, set and set_ in that order. The
	/// camel forms need an upper-case letter right after the prefix, e.g. 'getValue' is Get,
	/// 'getaway' is None, and 'isOpen' is Is only when JavaIsProperties is on. The length tests
	/// make sure the indexed character exists and the name is longer than its prefix.
	/// </summary>
	private static JMethodTypeEnum GetMethodType(string methodName)
	{
		// return the property type of the method

		if (methodName.Length > "get".Length && TextHelper.CharactersAreEqual(methodName, JTranslatorSharedData.GetJavaToCSharpJavaPropertyGetter) && char.IsUpper(methodName[3]))
		{
			return JMethodTypeEnum.Get;
		}
		else if (methodName.Length > "get_".Length && TextHelper.CharactersAreEqual(methodName, JTranslatorSharedData.GetJavaToCSharpJavaPropertyGetter + "_"))
		{
			return JMethodTypeEnum.Get;
		}
		else if (Options.Instance.JavaIsProperties && methodName.Length > "is".Length && TextHelper.CharactersAreEqual(methodName, "is") && char.IsUpper(methodName[2]))
		{
			return JMethodTypeEnum.Is;
		}
		else if (Options.Instance.JavaIsProperties && methodName.Length > "is_".Length && TextHelper.CharactersAreEqual(methodName, "is_"))
		{
			return JMethodTypeEnum.Is;
		}
		else if (methodName.Length > "set".Length && TextHelper.CharactersAreEqual(methodName, JTranslatorSharedData.GetJavaToCSharpJavaPropertySetter) && char.IsUpper(methodName[3]))
		{
			return JMethodTypeEnum.Set;
		}
		else if (methodName.Length > "set_".Length && TextHelper.CharactersAreEqual(methodName, JTranslatorSharedData.GetJavaToCSharpJavaPropertySetter + "_"))
		{
			return JMethodTypeEnum.Set;
		}

		// Anything else, including a bare prefix such as 'get' or 'set_', is no accessor.
		return JMethodTypeEnum.None;
	}

	/// <summary>
	/// Decides whether a method can become a property and outputs its accessor type; always false
	/// while Options.Instance.JavaGetSetProperties is off. Get and Is must take no parameters
	/// unless named GetIndexerName; Set must take exactly one unless named SetIndexerName. With an
	/// empty header or no closed parameter list the parameter checks are skipped and the name alone
	/// decides.
	/// </summary>
	public static bool IsPropertyCandidate(string methodHeader, string methodName, out JMethodTypeEnum propertyType)
	{
		// Set first so the out value is None on every false return.
		propertyType = JMethodTypeEnum.None;

		if (Options.Instance.JavaGetSetProperties)
		{
			JMethodTypeEnum methodType = GetMethodType(methodName);

			if (methodType != JMethodTypeEnum.None)
			{
				if (methodHeader.Length > 0)
				{
					// The first '(' in the header is taken as the start of the parameter list.
					int paramsStart = methodHeader.IndexOf('(');

					if (paramsStart > -1)
					{
						int paramsEnd = BracketParser.GetClosingParenthesesOrBracketOrBrace(methodHeader, paramsStart);

						if (paramsEnd > -1)
						{
							// verify that the method properly represents the property
							string methodParameterList = BracketParser.GetAreaBetween(methodHeader, paramsStart, paramsEnd);

							if (methodType == JMethodTypeEnum.Get || methodType == JMethodTypeEnum.Is)
							{
								if (methodName != GetIndexerName && methodParameterList.Length > 0)
								{
									return false;
								}
							}
							else if (methodType == JMethodTypeEnum.Set)
							{
								if (methodParameterList.Length == 0)
								{
									return false;
								}

								// E.g. 'int a, int b' splits into two parts, so an ordinary setter
								// with it is rejected.
								if (methodName != SetIndexerName && TextParser.Split(methodParameterList, ',', false).Count != 1)
								{
									return false;
								}
							}
						}
					}
				}

				propertyType = methodType;
				return true;
			}
		}

		return false;
	}

	private static string ToCSharpPropertyNameWithoutKeywords(string name)
	{
		if (CSharpKeyWords.IsKeyword(name))
		{
			return '@' + name;
		}

		return name;
	}

	/// <summary>
	/// Checks a method header and, when it qualifies, appends the marker for its kind followed by
	/// the Java method name to propertyInterfaceName for ConvertToProperty to parse. Returns true
	/// whenever the header qualifies, even for a methodKind outside the three handled kinds, in
	/// which case nothing is appended.
	/// </summary>
	public static bool CreateProperty(string methodHeader, string methodName, JMethodKindEnum methodKind, ref string propertyInterfaceName)
	{
		JMethodTypeEnum methodType;
		if (IsPropertyCandidate(methodHeader, methodName, out methodType))
		{

			if (methodType == JMethodTypeEnum.Set)
			{
				// An overloaded setter, with more than one method of this name, can't map to a
				// single property and stays a method.
				if (JTranslator.Instance.GetMethodCount(methodName) > 1)
				{
					return false;
				}
			}

			string methodHeaderParameterList = GetMethodHeaderParameterList(methodHeader);

			if (methodType == JMethodTypeEnum.Get)
			{
				bool property = false;

				// A getter qualifies with no parameters, or as the indexer getter with parameters.
				if (methodHeaderParameterList.Length == 0 || (methodName == GetIndexerName && methodHeaderParameterList.Length > 0))
				{
					// A header such as 'void getX()' returns nothing and can't serve as a property
					// getter.
					if (TextParser.IndexOfAnyVariation(methodHeader, "void " + methodName, 0, true) == -1)
					{
						property = true;
					}
				}

				if (property)
				{
					if (methodKind == JMethodKindEnum.NormalMethod)
					{
						propertyInterfaceName += JavaPropertyGetMarker + methodName;
					}
					else if (methodKind == JMethodKindEnum.InterfaceMethod)
					{
						propertyInterfaceName += JavaInterfacePropertyGetMarker + methodName;
					}
					else if (methodKind == JMethodKindEnum.AbstractMethod)
					{
						propertyInterfaceName += JavaAbstractPropertyGetMarker + methodName;
					}

					return true;
				}
			}
			else if (Options.Instance.JavaIsProperties && methodType == JMethodTypeEnum.Is)
			{
				// 'is' accessors need an empty parameter list and a non-void return; they have no
				// indexer form and receive the get marker, so ConvertToProperty handles them as
				// getters.
				if (methodHeaderParameterList.Length == 0 && TextParser.IndexOfAnyVariation(methodHeader, "void " + methodName, 0, true) == -1)
				{
					if (methodKind == JMethodKindEnum.NormalMethod)
					{
						propertyInterfaceName += JavaPropertyGetMarker + methodName;
					}
					else if (methodKind == JMethodKindEnum.InterfaceMethod)
					{
						propertyInterfaceName += JavaInterfacePropertyGetMarker + methodName;
					}
					else if (methodKind == JMethodKindEnum.AbstractMethod)
					{
						propertyInterfaceName += JavaAbstractPropertyGetMarker + methodName;
					}

					return true;
				}
			}
			else if (methodType == JMethodTypeEnum.Set)
			{
				// A setter needs a non-empty parameter list.
				if (methodHeaderParameterList.Length > 0)
				{
					List<string> methodHeaderParameterParts = TextParser.Split(methodHeaderParameterList, ',', false);
					bool property = false;

					// Exactly one parameter, or, for the indexer setter, any parameter text longer
					// than one character.
					if (methodHeaderParameterParts.Count == 1 || (methodName == SetIndexerName && methodHeaderParameterList.Length > 1))
					{
						// The reverse of the getter test: a setter qualifies only when declared
						// void.
						if (TextParser.IndexOfAnyVariation(methodHeader, "void " + methodName, 0, true) > -1)
						{
							property = true;
						}
					}

					if (property)
					{
						if (methodKind == JMethodKindEnum.NormalMethod)
						{
							propertyInterfaceName += JavaPropertySetMarker + methodName;
						}
						else if (methodKind == JMethodKindEnum.InterfaceMethod)
						{
							propertyInterfaceName += JavaInterfacePropertySetMarker + methodName;
						}
						else if (methodKind == JMethodKindEnum.AbstractMethod)
						{
							propertyInterfaceName += JavaAbstractPropertySetMarker + methodName;
						}

						return true;
					}
				}
			}
		}

		return false;
	}

	/// <summary>
	/// Strips the accessor prefix and applies any rename from JPropertyRenames; returns an empty
	/// string for None and, while JavaIsProperties is off, for Is. The underscore prefix is tested
	/// first, so 'get_size' gives 'size' rather than '_size', while 'getSize' gives 'Size'.
	/// </summary>
	public static string GetJavaToCSharpPropertyName(string javaName, JMethodTypeEnum propertyType)
	{
		string propertyNameString;

		if (propertyType == JMethodTypeEnum.Get)
		{
			if (TextHelper.CharactersAreEqual(javaName, JTranslatorSharedData.GetJavaToCSharpJavaPropertyGetter + "_"))
			{
				propertyNameString = javaName.Substring((JTranslatorSharedData.GetJavaToCSharpJavaPropertyGetter + "_").Length);
			}
			else
			{
				propertyNameString = javaName.Substring(JTranslatorSharedData.GetJavaToCSharpJavaPropertyGetter.Length);
			}
		}
		else if (propertyType == JMethodTypeEnum.Set)
		{
			if (TextHelper.CharactersAreEqual(javaName, JTranslatorSharedData.GetJavaToCSharpJavaPropertySetter + "_"))
			{
				propertyNameString = javaName.Substring((JTranslatorSharedData.GetJavaToCSharpJavaPropertySetter + "_").Length);
			}
			else
			{
				propertyNameString = javaName.Substring(JTranslatorSharedData.GetJavaToCSharpJavaPropertySetter.Length);
			}
		}
		else if (Options.Instance.JavaIsProperties && propertyType == JMethodTypeEnum.Is)
		{
			if (TextHelper.CharactersAreEqual(javaName, "is_"))
			{
				propertyNameString = javaName.Substring("is_".Length);
			}
			else
			{
				propertyNameString = javaName.Substring("is".Length);
			}
		}
		else
		{
			return "";
		}

		string renamedProperty;
		// A registered rename replaces the stripped name outright and is returned without keyword
		// escaping.
		if (JPropertyRenames.TryGetRename(propertyNameString, out renamedProperty))
		{
			return renamedProperty;
		}

		return propertyNameString;
	}

	/// <summary>
	/// Reads the marker CreateProperty appended to originalPropertyName and turns the method header
	/// into a property or indexer in methodCode. Abstract and interface accessors become one-line
	/// '{get;set;}' declarations. A normal accessor gets a block whose get or set accessor holds
	/// the moved method body; the counterpart method, found by its marker, is moved into the same
	/// block. Consumed lines are overwritten with 'ignore', which keeps list indexes stable, and
	/// currentPosition follows the inserted header.
	/// </summary>
	public static bool ConvertToProperty(ref string methodHeaderPropertyName, ref string originalPropertyName, int methodHeaderStart, List<string> methodCode, ref int currentPosition, string className)
	{
		if (originalPropertyName.Length == 0)
		{
			return false;
		}

		bool foundMarker = false;

		bool getterFound = false;
		bool setterFound = false;
		bool absGetterFound = false;
		bool absSetterFound = false;
		bool interfaceGetterFound = false;
		bool interfaceSetterFound = false;

		// The else-if chain sets at most one of the six flags.
		if (originalPropertyName.Contains(JavaPropertyGetMarker))
		{
			getterFound = true;
		}
		else if (originalPropertyName.Contains(JavaPropertySetMarker))
		{
			setterFound = true;
		}
		else if (originalPropertyName.Contains(JavaAbstractPropertyGetMarker))
		{
			absGetterFound = true;
		}
		else if (originalPropertyName.Contains(JavaAbstractPropertySetMarker))
		{
			absSetterFound = true;
		}
		else if (originalPropertyName.Contains(JavaInterfacePropertyGetMarker))
		{
			interfaceGetterFound = true;
		}
		else if (originalPropertyName.Contains(JavaInterfacePropertySetMarker))
		{
			interfaceSetterFound = true;
		}

		if (!getterFound && !setterFound && !absGetterFound && !absSetterFound && !interfaceGetterFound && !interfaceSetterFound)
		{
			return false;
		}

		// Leading whitespace of the original header, reused for each inserted line so the property
		// aligns with it.
		string indentation = TextParser.GetLeadingWhiteSpace(methodHeaderPropertyName);
		string propertyName = "";

		if (getterFound || absGetterFound || interfaceGetterFound)
		{
			if (getterFound)
			{
				// The Java method name is whatever follows the marker, with trailing whitespace
				// removed.
				int start = TextHelper.IndexOfText(originalPropertyName, JavaPropertyGetMarker);
				propertyName = originalPropertyName.Substring(start + JavaPropertyGetMarker.Length).TrimEnd();
			}
			else if (absGetterFound)
			{
				int start = TextHelper.IndexOfText(originalPropertyName, JavaAbstractPropertyGetMarker);
				propertyName = originalPropertyName.Substring(start + JavaAbstractPropertyGetMarker.Length).TrimEnd();
			}
			else
			{
				int start = TextHelper.IndexOfText(originalPropertyName, JavaInterfacePropertyGetMarker);
				propertyName = originalPropertyName.Substring(start + JavaInterfacePropertyGetMarker.Length).TrimEnd();
			}

			// Cleared through the ref parameter, so the caller holds no marker once the header is
			// rewritten.
			originalPropertyName = "";

			JMethodTypeEnum methodType = GetMethodType(propertyName);
			string propertyName2 = GetJavaToCSharpPropertyName(propertyName, methodType);

			// Both 'getName()' and 'getName ()' are replaced by the C# name, dropping the empty
			// argument list; any '@' is removed from the searched name first.
			methodHeaderPropertyName = TextParser.ReplaceWholeWord(methodHeaderPropertyName, propertyName.Replace("@", "") + "()", propertyName2, false, false);
			methodHeaderPropertyName = TextParser.ReplaceWholeWord(methodHeaderPropertyName, propertyName.Replace("@", "") + " ()", propertyName2, false, false);
		}
		else if (setterFound || absSetterFound || interfaceSetterFound)
		{
			if (setterFound)
			{
				int start = TextHelper.IndexOfText(originalPropertyName, JavaPropertySetMarker);
				propertyName = originalPropertyName.Substring(start + JavaPropertySetMarker.Length).TrimEnd();
			}
			else if (absSetterFound)
			{
				int start = TextHelper.IndexOfText(originalPropertyName, JavaAbstractPropertySetMarker);
				propertyName = originalPropertyName.Substring(start + JavaAbstractPropertySetMarker.Length).TrimEnd();
			}
			else
			{
				int start = TextHelper.IndexOfText(originalPropertyName, JavaInterfacePropertySetMarker);
				propertyName = originalPropertyName.Substring(start + JavaInterfacePropertySetMarker.Length).TrimEnd();
			}

			originalPropertyName = "";

			JMethodTypeEnum methodType = GetMethodType(propertyName);
			string propertyName2 = GetJavaToCSharpPropertyName(propertyName, methodType);

			// For setters only the name is replaced; the parameter list stays so the type and
			// parameter name can be read from it below.
			methodHeaderPropertyName = TextParser.ReplaceWholeWord(methodHeaderPropertyName, propertyName.Replace("@", ""), propertyName2, false, false);
		}

		// Abstract or interface getter: becomes an auto-property declaration, gaining 'set;' when
		// a matching abstract or interface setter is marked further on.
		if (absGetterFound || interfaceGetterFound)
		{
			string setterName;

			// The setter name mirrors the getter prefix, 'get_' being tested before 'get' so
			// 'get_x' maps to 'set_x'; is-names map to set-names too, e.g. 'isOpen' to 'setOpen'.
			if (TextHelper.CharactersAreEqual(propertyName, "get_"))
			{
				setterName = "set_" + propertyName.Substring("get_".Length);
			}
			else if (TextHelper.CharactersAreEqual(propertyName, "get"))
			{
				setterName = "set" + propertyName.Substring("get".Length);
			}
			else if (TextHelper.CharactersAreEqual(propertyName, "is_"))
			{
				setterName = "set_" + propertyName.Substring("is_".Length);
			}
			else if (TextHelper.CharactersAreEqual(propertyName, "is"))
			{
				setterName = "set" + propertyName.Substring("is".Length);
			}
			else
			{
				// A name with none of these prefixes ends the conversion before any line is
				// inserted.
				return false;
			}

			string setterMarker = "";

			if (absGetterFound)
			{
				setterMarker = JavaAbstractPropertySetMarker + setterName;
			}
			else if (interfaceGetterFound)
			{
				setterMarker = JavaInterfacePropertySetMarker + setterName;
			}

			// Drops the ';' closing the declaration so the accessor list can follow.
			methodHeaderPropertyName = methodHeaderPropertyName.TrimEnd(';', ' ');

			string propertyImplementation = "{get;";
			int setterIndex;

			// The setter is searched from the getter's header onward; if found, its header and its
			// doc comments and attributes are marked 'ignore'.
			if (FindMarkedMethod(methodCode, setterMarker, methodHeaderStart, out setterIndex))
			{
				propertyImplementation += "set;";
				methodCode[setterIndex] = "ignore";
				RemoveDocCommentsAndAttributes(methodCode, setterIndex);
			}

			propertyImplementation += "}";

			methodHeaderPropertyName = methodHeaderPropertyName + " " + propertyImplementation;
			currentPosition += 1;
			// The declaration goes on the line after currentPosition, which moves to it; e.g. 'int
			// getCount();' with no rename becomes 'int Count {get;}'.
			methodCode.Insert(currentPosition, methodHeaderPropertyName);

			return true;
		}

		// Abstract or interface setter: its single parameter supplies the property type, then a
		// marked getter is looked for.
		if (absSetterFound || interfaceSetterFound)
		{
			string parameterList = GetMethodHeaderParameterList(methodHeaderPropertyName);

			if (parameterList.Length > 0)
			{
				// A leading 'params' is removed so it doesn't end up in the type text taken below.
				if (TextHelper.CharactersAreEqual(parameterList, "params"))
				{
					parameterList = parameterList.Substring("params".Length).TrimStart();
				}

				List<string> parameterListParts = TextParser.Split(parameterList, ',', false);

				// Only a single parameter becomes the type; with several, the header keeps its
				// parentheses.
				if (parameterListParts.Count == 1)
				{
					// remove the parameters
					int paramsEnd = methodHeaderPropertyName.LastIndexOf(')');
					int paramsStart = BracketParser.GetOpeningParenthesisOrBracketOrBrace(methodHeaderPropertyName, paramsEnd);
					methodHeaderPropertyName = methodHeaderPropertyName.Remove(paramsStart, 1 + paramsEnd - paramsStart);

					// replace the property type, throwing away the parameter name
					string tempString = parameterListParts[0].Trim();
					// The type is everything before the last space, e.g. 'String' from 'String
					// name'.
					int spaceIndex = tempString.LastIndexOf(' ');

					if (spaceIndex > -1)
					{
						string propertyType = tempString.Substring(0, spaceIndex);

						// Replaces JTranslatorSharedData.GetJavaToCSharpPropertyType as a whole
						// word in the header with that type.
						methodHeaderPropertyName = TextParser.ReplaceWholeWord(methodHeaderPropertyName, JTranslatorSharedData.GetJavaToCSharpPropertyType, propertyType, false, true);
					}
				}
			}

			string getterName;

			// Only set-prefixed names map to a getter here, and the getter is looked up under the
			// get spelling only, not is.
			if (TextHelper.CharactersAreEqual(propertyName, "set_"))
			{
				getterName = "get_" + propertyName.Substring("set_".Length);
			}
			else if (TextHelper.CharactersAreEqual(propertyName, "set"))
			{
				getterName = "get" + propertyName.Substring("set".Length);
			}
			else
			{
				return false;
			}

			string getterMarker = "";

			if (absSetterFound)
			{
				getterMarker = JavaAbstractPropertyGetMarker + getterName;
			}
			else if (interfaceSetterFound)
			{
				getterMarker = JavaInterfacePropertyGetMarker + getterName;
			}

			methodHeaderPropertyName = methodHeaderPropertyName.TrimEnd(';', ' ');

			string propertyImplementation = "{set;";
			int getterIndex;

			// '{set;' may gain 'get;', giving '{set;get;}'; the getter's header, doc comments and
			// attributes are then marked 'ignore'.
			if (FindMarkedMethod(methodCode, getterMarker, methodHeaderStart, out getterIndex))
			{
				propertyImplementation += "get;";
				methodCode[getterIndex] = "ignore";
				RemoveDocCommentsAndAttributes(methodCode, getterIndex);
			}

			propertyImplementation += "}";

			methodHeaderPropertyName = methodHeaderPropertyName + " " + propertyImplementation;
			currentPosition += 1;
			methodCode.Insert(currentPosition, methodHeaderPropertyName);

			return true;
		}

		// Normal getter: the method body becomes the get accessor of a new property block.
		if (getterFound)
		{
			bool isIndexer = false;
			int end = -1;
			string referencedVariableName = "";

			// Index of the brace closing the method body; without it nothing is inserted and the
			// method ends up returning false.
			int methodCodeEnd = JScope.GetCloseCurlyBraceSkipStringsCommentsMetaStatements(methodCode, methodHeaderStart);

			if (methodCodeEnd > -1)
			{
				bool first = true;

				// Runs from the line after the header up to, but not including, the closing brace;
				// each of these lines gets one more indent level.
				for (int i = methodHeaderStart + 1; i < methodCodeEnd; i++)
				{
					// With JavaAutoProperties, tests whether the body is a sole 'return name;':
					// blank and comment lines are skipped, the returned name is kept in
					// referencedVariableName, and any other non-brace line clears it and ends the
					// test. E.g. '{', 'return count;', '}' leaves 'count'.
					if (first && Options.Instance.JavaAutoProperties)
					{
						string temp2 = methodCode[i].Trim();

						if (temp2.Length > 0 && !TextHelper.CharactersAreEqual(temp2, JComments.CommentStarter))
						{
							if (TextHelper.CharactersAreEqual(temp2, JTranslatorSharedData.ReturnKeyword))
							{
								int k = TextHelper.IndexOfText(temp2, JTranslatorSharedData.ReturnKeyword);
								string temp3 = temp2.Substring(k + JTranslatorSharedData.ReturnKeyword.Length).TrimStart().TrimEnd(';', ' ');

								// A returned Java keyword is not recorded as a variable.
								if (!JKeyword.IsJavaKeyword(temp3))
								{
									referencedVariableName = temp3;
								}
							}
							else if (temp2 != "{" && temp2 != "}")
							{
								first = false;
								referencedVariableName = "";
							}
						}
					}

					methodCode[i] = JFormatting.IndentString + methodCode[i];
				}

				// Inserted before the original closing brace, which moves to methodCodeEnd + 1;
				// the new indented '}' closes the accessor and the original one closes the
				// property.
				methodCode.Insert(methodCodeEnd, indentation + JFormatting.IndentString + "}");

				// Steps to the line after the current one, where the new header goes.
				++currentPosition;

				// An indexer getter still has its placeholder name with parentheses, because the
				// earlier replacement matched only an empty argument list.
				int paramsIndex = TextHelper.IndexOfText(methodHeaderPropertyName, "getJavaToCSharpIndexer(");

				if (paramsIndex > -1)
				{
					int paramsStart = methodHeaderPropertyName.IndexOf('(', paramsIndex);
					int paramsEnd = BracketParser.GetClosingParenthesesOrBracketOrBrace(methodHeaderPropertyName, paramsStart);

					if (paramsEnd > -1)
					{
						isIndexer = true;

						// The closing parenthesis is swapped before the opening one and the name
						// last: one-character swaps keep offsets, while swapping in the this
						// keyword changes length. E.g. 'int getJavaToCSharpIndexer(int i)' becomes
						// 'int this[int i]'.
						methodHeaderPropertyName = TextHelper.ReplaceAtArea(methodHeaderPropertyName, paramsEnd, ']');
						methodHeaderPropertyName = TextHelper.ReplaceAtArea(methodHeaderPropertyName, paramsStart, '[');
						methodHeaderPropertyName = TextHelper.ReplaceAtArea(methodHeaderPropertyName, paramsIndex, GetIndexerName.Length, CSharpKeyWords.ThisKeyword);
					}
				}

				// Lays out the header, an opening brace at the header's indentation, and the get
				// accessor line, one after another.
				methodCode.Insert(currentPosition, methodHeaderPropertyName);
				++currentPosition;
				methodCode.Insert(currentPosition, indentation + "{");
				++currentPosition;
				methodCode.Insert(currentPosition, indentation + JFormatting.IndentString + JTranslatorSharedData.GetJavaToCSharpJavaPropertyGetter);

				// When all four inserted lines precede it, the original closing brace now sits at
				// methodCodeEnd + 4; the set accessor is later inserted there, so it lands inside
				// the property block.
				end = methodCodeEnd + 4;

				foundMarker = true;
			}

			if (foundMarker)
			{
				string setterName;

				// Same name mapping as for abstract getters, e.g. 'get_size' to 'set_size' and
				// 'isOpen' to 'setOpen'.
				if (TextHelper.CharactersAreEqual(propertyName, "get_"))
				{
					setterName = "set_" + propertyName.Substring("get_".Length);
				}
				else if (TextHelper.CharactersAreEqual(propertyName, "get"))
				{
					setterName = "set" + propertyName.Substring("get".Length);
				}
				else if (TextHelper.CharactersAreEqual(propertyName, "is_"))
				{
					setterName = "set_" + propertyName.Substring("is_".Length);
				}
				else if (TextHelper.CharactersAreEqual(propertyName, "is"))
				{
					setterName = "set" + propertyName.Substring("is".Length);
				}
				else
				{
					return false;
				}

				string newProperty2 = JavaPropertySetMarker + setterName;
				bool found = false;
				string referencedVariableName2 = "";

				int methodHeaderCodeIndex;

				// The marked setter is searched from the property's closing brace onward.
				if (FindMarkedMethod(methodCode, newProperty2, end, out methodHeaderCodeIndex))
				{
					int bodyEnd = JScope.GetCloseCurlyBraceSkipStringsCommentsMetaStatements(methodCode, methodHeaderCodeIndex);

					if (bodyEnd > -1)
					{
						found = true;

						string variableToReplace = "";
						// The setter's parameter name is later replaced by 'value'; for an indexer
						// the second parameter holds the value, the first being the index.
						string setterParameterList = GetMethodHeaderParameterList(methodCode[methodHeaderCodeIndex]);

						if (setterParameterList.Length > 0)
						{
							List<string> parameterListParts = TextParser.Split(setterParameterList, ',', false);

							if (parameterListParts.Count == 1 || (isIndexer && parameterListParts.Count > 1))
							{
								string tempString2;

								if (isIndexer)
								{
									tempString2 = parameterListParts[1].Trim();
								}
								else
								{
									tempString2 = parameterListParts[0].Trim();
								}

								// Takes the parameter's name, e.g. 'count' from 'int count'.
								variableToReplace = JClassInterfaceEnumHelper.GetLastWord(tempString2, -1);
							}
						}

						// The setter's header, doc comments and attributes are retired with
						// 'ignore'.
						methodCode[methodHeaderCodeIndex] = "ignore";
						RemoveDocCommentsAndAttributes(methodCode, methodHeaderCodeIndex);

						List<string> setterBody = new List<string>();
						bool first2 = true;

						// Copies the setter body including its closing brace, replacing the
						// parameter name with 'value' unless it already is 'value'; each copied
						// line is then marked 'ignore'.
						for (int i = methodHeaderCodeIndex + 1; i <= bodyEnd; i++)
						{
							if (variableToReplace.Length > 0 && variableToReplace != "value")
							{
								methodCode[i] = StringHelper.ReplaceNonMemberWord(methodCode[i], variableToReplace, "value", true, true);
							}

							setterBody.Add(methodCode[i]);

							// Auto-property test on the setter, run only when the getter named a
							// variable: the left side of the first assignment is kept, e.g. 'count
							// = value;' gives 'count', and any other non-brace statement clears
							// it.
							if (first2 && Options.Instance.JavaAutoProperties && referencedVariableName.Length > 0)
							{
								string temp3 = methodCode[i].Trim();

								if (temp3.Length > 0 && !TextHelper.CharactersAreEqual(temp3, JComments.CommentStarter))
								{
									int equalsIndex = TextParser.IndexOf(temp3, '=', 0);

									if (equalsIndex > -1 && referencedVariableName2.Length == 0)
									{
										referencedVariableName2 = temp3.Substring(0, equalsIndex).TrimEnd();
									}
									else if (temp3 != "{" && temp3 != "}")
									{
										first2 = false;
										referencedVariableName2 = "";
									}
								}
							}

							methodCode[i] = "ignore";
						}

						JComments.RemoveFormatting(methodCode, methodHeaderCodeIndex);

						int methodCodeInsertIndex = end;
						// The set accessor line goes at end, before the property's closing brace,
						// and the copied body follows one indent deeper.
						methodCode.Insert(methodCodeInsertIndex, indentation + JFormatting.IndentString + JTranslatorSharedData.GetJavaToCSharpJavaPropertySetter);

						for (int i = 0; i < setterBody.Count; i++)
						{
							methodCodeInsertIndex++;
							methodCode.Insert(methodCodeInsertIndex, JFormatting.IndentString + setterBody[i]);
						}
					}
				}

				// Collapses to an auto-property only when the C# name is registered for this class
				// in InterfaceContains, the getter returns a plain variable, and either no setter
				// was found or the setter assigns that same variable; the scope starting at
				// methodHeaderStart + 1 is then retired.
				if (Options.Instance.JavaAutoProperties)
				{
					string javaPropertyName = GetJavaToCSharpPropertyName(propertyName, GetMethodType(propertyName));

					if (IsInInterface(className, javaPropertyName) && referencedVariableName.Length > 0 && (!found || referencedVariableName2 == referencedVariableName) && JScope.GetCloseCurlyBraceSkipStringsCommentsMetaStatements(methodCode, methodHeaderStart + 1) > -1)
					{
						methodCode[methodHeaderStart + 1] = "ignore";
						JScope.RemoveScopeStartingAt(methodCode, methodHeaderStart + 1);
					}
				}
			}
		}
		else if (setterFound)
		{
			// Normal setter. The indexer test looks for the setter indexer name without its 'set'
			// prefix, matching the header after the name replacement above.
			bool isIndexer = TextHelper.IndexOfText(methodHeaderPropertyName, SetIndexerName.Substring("set".Length) + "(") > -1;
			string referencedVariableName = "";
			int end = -1;

			string parameterList = GetMethodHeaderParameterList(methodHeaderPropertyName);

			if (parameterList.Length > 0)
			{
				// A leading 'params' is removed so it doesn't end up in the type.
				if (TextHelper.CharactersAreEqual(parameterList, "params"))
				{
					parameterList = parameterList.Substring("params".Length).TrimStart();
				}

				List<string> parameterListParts = TextParser.Split(parameterList, ',', false);

				// One parameter for a plain setter; an indexer setter needs at least two, index
				// first and value second.
				if (parameterListParts.Count == 1 || (isIndexer && parameterListParts.Count > 1))
				{
					// remove the parameters
					int paramsEnd = methodHeaderPropertyName.LastIndexOf(')');
					int paramsStart = BracketParser.GetOpeningParenthesisOrBracketOrBrace(methodHeaderPropertyName, paramsEnd);
					methodHeaderPropertyName = methodHeaderPropertyName.Remove(paramsStart, 1 + paramsEnd - paramsStart);

					string parameterValueLeft;
					string parameterValueRight;

					if (isIndexer)
					{
						// For 'int i, String s' the index 'int i' goes inside this[...] and
						// 'String s' supplies the type and the value name.
						parameterValueLeft = parameterListParts[0].Trim();
						parameterValueRight = parameterListParts[1].Trim();
					}
					else
					{
						parameterValueLeft = "";
						parameterValueRight = parameterListParts[0].Trim();
					}

					// replace the property type, throwing away the parameter name
					int spaceIndex = parameterValueRight.LastIndexOf(' ');

					if (spaceIndex > -1)
					{
						// The type is the text before the last space of the value parameter, e.g.
						// 'String' from 'String s'.
						string propertyType = parameterValueRight.Substring(0, spaceIndex);
						methodHeaderPropertyName = TextParser.ReplaceWholeWord(methodHeaderPropertyName, JTranslatorSharedData.GetJavaToCSharpPropertyType, propertyType, false, true);

						// Name of the value parameter, replaced by 'value' throughout the body
						// below.
						string tempString = JClassInterfaceEnumHelper.GetLastWord(parameterValueRight, -1);

						int methodCodeEnd = JScope.GetCloseCurlyBraceSkipStringsCommentsMetaStatements(methodCode, methodHeaderStart);

						if (methodCodeEnd > -1)
						{
							bool first = true;

							// As in the getter path each body line is indented once; the
							// auto-property test keeps the left side of the first assignment, e.g.
							// 'this.name = name;' gives 'this.name', and another non-brace
							// statement clears it.
							for (int i = methodHeaderStart + 1; i < methodCodeEnd; i++)
							{
								if (first && Options.Instance.JavaAutoProperties)
								{
									string temp2 = methodCode[i].Trim();

									if (temp2.Length > 0 && !TextHelper.CharactersAreEqual(temp2, JComments.CommentStarter))
									{
										int equalsIndex = TextParser.IndexOf(temp2, '=', 0);

										if (equalsIndex > -1 && referencedVariableName.Length == 0)
										{
											referencedVariableName = temp2.Substring(0, equalsIndex).TrimEnd();
										}
										else if (temp2 != "{" && temp2 != "}")
										{
											first = false;
											referencedVariableName = "";
										}
									}
								}

								methodCode[i] = JFormatting.IndentString + methodCode[i];

								// Skipped when the parameter is already called 'value'.
								if (tempString.Length > 0 && tempString != "value")
								{
									methodCode[i] = StringHelper.ReplaceNonMemberWord(methodCode[i], tempString, "value", true, true);
								}
							}

							// Closes the set accessor; the original closing brace then closes the
							// property.
							methodCode.Insert(methodCodeEnd, indentation + JFormatting.IndentString + "}");

							++currentPosition;

							if (isIndexer)
							{
								string javaPropertyName = GetJavaToCSharpPropertyName(propertyName, GetMethodType(propertyName));
								// Replaces the C# property name in the header with 'this[' plus
								// the index parameter plus ']', e.g. 'this[int i]'.
								methodHeaderPropertyName = TextParser.ReplaceWholeWord(methodHeaderPropertyName, javaPropertyName, "this[" + parameterValueLeft + "]", false, true);
							}

							methodCode.Insert(currentPosition, methodHeaderPropertyName);
							++currentPosition;
							methodCode.Insert(currentPosition, indentation + "{");
							++currentPosition;
							methodCode.Insert(currentPosition, indentation + JFormatting.IndentString + JTranslatorSharedData.GetJavaToCSharpJavaPropertySetter);

							// Same shift as for getters: the setter's original closing brace moves
							// by the four inserted lines, and the get accessor is inserted there.
							end = methodCodeEnd + 4;

							foundMarker = true;
						}
					}
				}
			}

			if (foundMarker)
			{
				string getterName;
				string isName;

				// Derives both the get and the is spelling of the getter, e.g. 'setOpen' gives
				// 'getOpen' and 'isOpen'; the get spelling is searched first.
				if (TextHelper.CharactersAreEqual(propertyName, "set_"))
				{
					getterName = "get_" + propertyName.Substring("set_".Length);
					isName = "is_" + propertyName.Substring("set_".Length);
				}
				else if (TextHelper.CharactersAreEqual(propertyName, "set"))
				{
					getterName = "get" + propertyName.Substring("set".Length);
					isName = "is" + propertyName.Substring("set".Length);
				}
				else
				{
					return false;
				}

				int methodHeaderCodeIndex = -1;
				int methodHeaderCodeIndex2;

				// Is-getters are found under the normal get marker, since CreateProperty appends
				// that marker for them.
				if (FindMarkedMethod(methodCode, JavaPropertyGetMarker + getterName, end, out methodHeaderCodeIndex2))
				{
					methodHeaderCodeIndex = methodHeaderCodeIndex2;
				}
				else if (FindMarkedMethod(methodCode, JavaPropertyGetMarker + isName, end, out methodHeaderCodeIndex2))
				{
					methodHeaderCodeIndex = methodHeaderCodeIndex2;
				}

				string referencedVariableName2 = "";

				if (methodHeaderCodeIndex > -1)
				{
					int bodyEnd = JScope.GetCloseCurlyBraceSkipStringsCommentsMetaStatements(methodCode, methodHeaderCodeIndex);

					if (bodyEnd > -1)
					{
						methodCode[methodHeaderCodeIndex] = "ignore";
						RemoveDocCommentsAndAttributes(methodCode, methodHeaderCodeIndex);

						List<string> getterBody = new List<string>();
						bool first2 = true;

						// Copies the getter body with its closing brace and, for auto-properties,
						// records in referencedVariableName2 the variable of a sole 'return
						// name;'.
						for (int i = methodHeaderCodeIndex + 1; i <= bodyEnd; i++)
						{
							getterBody.Add(methodCode[i]);

							if (first2 && Options.Instance.JavaAutoProperties && referencedVariableName.Length > 0)
							{
								string temp2 = methodCode[i].Trim();

								if (temp2.Length > 0 && !TextHelper.CharactersAreEqual(temp2, JComments.CommentStarter))
								{
									if (TextHelper.CharactersAreEqual(temp2, JTranslatorSharedData.ReturnKeyword))
									{
										int k = TextHelper.IndexOfText(temp2, JTranslatorSharedData.ReturnKeyword);
										string temp3 = temp2.Substring(k + JTranslatorSharedData.ReturnKeyword.Length).TrimStart().TrimEnd(';', ' ');

										if (!JKeyword.IsJavaKeyword(temp3))
										{
											referencedVariableName2 = temp3;
										}
									}
									else if (temp2 != "{" && temp2 != "}")
									{
										first2 = false;
										referencedVariableName2 = "";
									}
								}
							}

							methodCode[i] = "ignore";
						}

						JComments.RemoveFormatting(methodCode, methodHeaderCodeIndex);

						int methodHeaderCodeInsertIndex = end;
						// The get accessor follows the set accessor inside the same block, with
						// the copied body one indent deeper.
						methodCode.Insert(methodHeaderCodeInsertIndex, indentation + JFormatting.IndentString + JTranslatorSharedData.GetJavaToCSharpJavaPropertyGetter);

						for (int i = 0; i < getterBody.Count; i++)
						{
							methodHeaderCodeInsertIndex++;
							methodCode.Insert(methodHeaderCodeInsertIndex, JFormatting.IndentString + getterBody[i]);
						}
					}
				}

				if (Options.Instance.JavaAutoProperties)
				{
					string javaPropertyName = GetJavaToCSharpPropertyName(propertyName, GetMethodType(propertyName));

					// Here a matching getter is required: both accessors must name the same
					// variable, and the property must be registered for this class.
					if (IsInInterface(className, javaPropertyName) && referencedVariableName.Length > 0 && referencedVariableName == referencedVariableName2 && JScope.GetCloseCurlyBraceSkipStringsCommentsMetaStatements(methodCode, methodHeaderStart + 1) > -1)
					{
						methodCode[methodHeaderStart + 1] = "ignore";
						JScope.RemoveScopeStartingAt(methodCode, methodHeaderStart + 1);
					}
				}
			}
		}

		// A normal accessor counts as converted only once its property block was built; a missing
		// closing brace or an unusable parameter list gives false.
		if (foundMarker)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// Walks upward from the line above a retired header, marking '///' doc comments (but not
	/// '////' lines) and '[' attribute lines as 'ignore'. Other '/' comment lines and blank lines
	/// are passed over, and the walk stops at the first other non-blank line.
	/// </summary>
	private static void RemoveDocCommentsAndAttributes(List<string> methodCode, int methodHeaderIndex)
	{
		for (int i = methodHeaderIndex - 1; i >= 0; i--)
		{
			string line = methodCode[i].Trim();

			if (line.StartsWith('/'))
			{
				if (TextHelper.CharactersAreEqual(line, "///") && !TextHelper.CharactersAreEqual(line, "////"))
				{
					methodCode[i] = "ignore";
				}
			}
			else if (line.StartsWith('['))
			{
				methodCode[i] = "ignore";
			}
			else if (!string.IsNullOrWhiteSpace(methodCode[i]))
			{
				break;
			}
		}
	}

	/// <summary>
	/// Looks from startIndex onward for a line whose trailing comment contains the marker and
	/// outputs its index. Blank lines and meta statements are skipped; the scan ends when
	/// BraceCounter reports stop, or when a line it does not accept is reached at depth zero after
	/// the first line. Outputs -1 and returns false when startIndex is past the end or no marker is
	/// seen.
	/// </summary>
	private static bool FindMarkedMethod(List<string> methodCode, string marker, int startIndex, out int markedIndex)
	{
		if (startIndex > methodCode.Count - 1)
		{
			markedIndex = -1;
			return false;
		}

		BraceCounter braceCounter = new BraceCounter(2);

		for (int i = startIndex; i < methodCode.Count; i++)
		{
			string line = methodCode[i].Trim();

			if (line.Length == 0 || TextHelper.CharactersAreEqual(line, JComments.MetaStatementStarter))
			{
				continue;
			}

			string comment;
			// The trailing comment is split off, so the counter sees only code and the marker is
			// looked for only in the comment.
			JComments.SplitTrailingComment(ref line, out comment);

			bool stop;
			if (braceCounter.ProcessLine(line, out stop))
			{
				if (stop)
				{
					break;
				}
			}
			else if (i > startIndex && braceCounter.Depth == 0)
			{
				break;
			}

			if (comment.Length > 0 && TextParser.IndexOf(comment, marker, 0, true) > -1)
			{
				markedIndex = i;
				return true;
			}
		}

		markedIndex = -1;
		return false;
	}

	/// <summary>
	/// Returns the text inside the last parenthesized group of the header, e.g. 'int a, int b' for
	/// 'void setX(int a, int b)', or an empty string when there is no ')' or no matching '('.
	/// </summary>
	private static string GetMethodHeaderParameterList(string methodHeader)
	{
		int closeParenIndex = methodHeader.LastIndexOf(')');

		if (closeParenIndex > -1)
		{
			int openParenIndex = BracketParser.GetOpeningParenthesisOrBracketOrBrace(methodHeader, closeParenIndex);

			if (openParenIndex > -1)
			{
				return BracketParser.GetAreaBetween(methodHeader, openParenIndex, closeParenIndex);
			}
		}

		return "";
	}

	/// <summary>
	/// Forwards every argument, the ref ones included, to ConvertToProperty and returns its result.
	/// </summary>
	public static bool _g2023(ref string methodHeaderPropertyName, ref string originalPropertyName, int methodHeaderStart, List<string> methodCode, ref int currentPosition, string className) => ConvertToProperty(ref methodHeaderPropertyName, ref originalPropertyName, methodHeaderStart, methodCode, ref currentPosition, className);
}
