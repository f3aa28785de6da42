/*
 * Rewrites identifiers in translated source lines into configurable naming styles (lower camel,
 * upper camel, snake case, all caps), and prefixes inherited collection method calls with the
 * this-keyword. IdiomaticNaming keeps a shared list of namespaces: AddNamespace fills it and
 * ConvertNamespaces reads it, and the list lasts until Reset clears it. Every style setting is
 * read through AppHelper on each access, so a change takes effect on the next call. All the TryGet
 * methods follow the same path: strip a leading '@', run ApplyStyle, and report a new name only
 * when the text really changes. TypeMemberQualifier fully qualifies field references and applies
 * member renames, while InheritedCollectionMethods chooses a list of method names from the base
 * type name.
 */
using System.Collections.Generic;
using System;
using System.Collections.Concurrent;

public static partial class IdiomaticNaming
{
    /// <summary>
    /// Namespaces seen so far, in matching order: AddNamespace puts a dotted name in front of its
    /// first registered ancestor, so ConvertNamespaces tries longer names before their prefixes.
    /// </summary>
    private static readonly List<string> Namespaces = new();

    /// <summary>
    /// Maps the stored setting strings to NamingStyle values; the "None" and "AllCaps" defaults
    /// passed to GetEnumSetting are keys of this table.
    /// </summary>
    private static readonly IReadOnlyDictionary<string, NamingStyle> StyleNames = new Dictionary<string, NamingStyle>
    {
        { "LowerCamelCase", NamingStyle.LowerCamelCase }, { "UpperCamelCase", NamingStyle.UpperCamelCase},  { "SnakeCase", NamingStyle.SnakeCase }, { "AllCaps", NamingStyle.AllCaps }, { "None", NamingStyle.None } };

    /// <summary>
    /// Clears only the namespace list; the naming settings stored through AppHelper are left as
    /// they are.
    /// </summary>
    public static void Reset()
    {
        Namespaces.Clear();
    }

    /// <summary>Names of private fields should start with an underscore.</summary>
    private const string LeadingUnderscoreFieldsKey = "use_leading_underscore_for_private_fields";
    /// <summary>
    /// Defaults to the value of CSharpCode.IsPython when the setting has never been stored.
    /// </summary>
    public static bool UseLeadingUnderscoreForPrivateFields { get => AppHelper.GetBoolSetting(LeadingUnderscoreFieldsKey, CSharpCode.IsPython); set => AppHelper.SetBoolSetting(LeadingUnderscoreFieldsKey, value); }

    /// <summary>Names of class constants should start with an underscore.</summary>
    private const string LeadingUnderscoreConstantsKey = "use_leading_underscore_for_private_class_constants";
    /// <summary>
    /// Defaults to false when the setting has never been stored.
    /// </summary>
    public static bool UseLeadingUnderscoreForPrivateClassConstants { get => AppHelper.GetBoolSetting(LeadingUnderscoreConstantsKey, false); set => AppHelper.SetBoolSetting(LeadingUnderscoreConstantsKey, value); }

    /// <summary>
    /// Registers a namespace and, when CSharpCode.IsNightly is false, each of its segments too: the
    /// name is split at the first dot and both sides are registered recursively. For example,
    /// "a.b.c" registers "a", then "b.c" (which registers "b", "c" and "b.c"), and then "a.b.c"
    /// itself.
    /// </summary>
    public static void AddNamespace(string namespaceName)
    {
        if (!CSharpCode.IsNightly)
        {
            int dotIndex = namespaceName.IndexOf('.');
            if (dotIndex > -1)
            {
                AddNamespace(namespaceName.Substring(0, dotIndex));
                AddNamespace(namespaceName.Substring(dotIndex + 1));
            }
        }

        // Names already in the list are skipped, and so are names the current NamespaceNaming
        // style would leave unchanged, so nothing is stored while the style is None.
        if (!Namespaces.Contains(namespaceName) && TryGetNamespaceName(namespaceName, out _))
        {
            // A dotted name goes in front of its first registered ancestor; for example, the list
            // ["a"] becomes ["a.b", "a"]. Names with no dot, or whose dot is at index 0, are
            // appended.
            if (namespaceName.IndexOf('.') > 0)
            {
                bool insertedBeforeDescendant = false;
                for (int i = 0; i < Namespaces.Count; i++)
                {
                    if (StringHelper.StartsWithOrdinal(namespaceName, Namespaces[i] + "."))
                    {
                        insertedBeforeDescendant = true;
                        Namespaces.Insert(i, namespaceName);
                        break;
                    }
                }

                if (!insertedBeforeDescendant)
                    Namespaces.Add(namespaceName);
            }
            else
                Namespaces.Add(namespaceName);
        }
    }

    /// <summary>
    /// Rewrites every whole-word occurrence of a registered namespace that appears in a namespace
    /// context for the current target language. The line is changed in place, and each new search
    /// starts one character past the start of the previous match.
    /// </summary>
    public static void ConvertNamespaces(ref string line)
    {
        // With the style set to None, nothing was registered and every name would come back
        // unchanged, so the method returns at once.
        if (NamespaceNaming == NamingStyle.None)
            return;

        foreach (string ns in Namespaces)
        {
            int startIndex = -1;
            while ((startIndex = WordHelper.FindWord(line, ns, startIndex + 1, true)) > -1)
            {
                // A cancellation leaves the line with only the replacements made so far.
                if (AppCore.Cancel) return;

                int spaceIx;
                // A candidate is an occurrence with no preceding separator, or one whose separator
                // follows the word "DorbevoGlobalScope"; every other occurrence is skipped.
                if (!SyntaxHelper.TryGetPrecedingSeparator(line, startIndex, out spaceIx) || SyntaxHelper.GetWordEndingAt(line, spaceIx - 1) == "DorbevoGlobalScope")
                {
                    // In each language, an occurrence matches when the line begins with that
                    // language's declaration or import keyword, or when the name is followed
                    // directly by '.'. Targets not listed below never replace anything.
                    bool match = false;
                    if (CSharpCode.IsVB)
                    {
                        // VB: lines that start with "Namespace " or "Imports ".
                        if (WordHelper.MatchesAt(line, 0, "Namespace ", true, true) || WordHelper.MatchesAt(line, 0, "Imports ", true, true))
                            match = true;
                        else if (WordHelper.CharAt(line, startIndex + ns.Length) == '.')
                            match = true;

                        if (match)
                            line = StringHelper.ReplaceAt(line, startIndex, ns.Length, ToIdiomaticNamespace(ns));
                    }
                    else if (CSharpCode.IsCSharp)
                    {
                        // C#: "namespace " lines, or "using " lines that end with ';', so a using
                        // line without the trailing semicolon is not treated as an import.
                        if (WordHelper.MatchesAt(line, 0, "namespace ", true, true) || line.EndsWith(';') && WordHelper.MatchesAt(line, 0, "using ", true, true))
                            match = true;
                        else if (WordHelper.CharAt(line, startIndex + ns.Length) == '.')
                            match = true;

                        if (match)
                            line = StringHelper.ReplaceAt(line, startIndex, ns.Length, ToIdiomaticNamespace(ns));
                    }
                    else if (CSharpCode.IsCpp)
                    {
                        // C++ uses the same rules as C#, and also accepts a name followed directly
                        // by "::".
                        if (WordHelper.MatchesAt(line, 0, "namespace ", true, true) || line.EndsWith(';') && WordHelper.MatchesAt(line, 0, "using ", true, true))
                            match = true;
                        else if (WordHelper.CharAt(line, startIndex + ns.Length) == '.')
                            match = true;
                        else if (WordHelper.MatchesAt(line, startIndex + ns.Length, "::", false, true))
                            match = true;

                        if (match)
                            line = StringHelper.ReplaceAt(line, startIndex, ns.Length, ToIdiomaticNamespace(ns));
                    }
                    else if (CSharpCode.IsPython)
                    {
                        // Python: lines that start with "class " or "from ".
                        if (WordHelper.MatchesAt(line, 0, "class ", true, true) || WordHelper.MatchesAt(line, 0, "from ", true, true))
                            match = true;
                        else if (WordHelper.CharAt(line, startIndex + ns.Length) == '.')
                            match = true;

                        if (match)
                        {
                            string idiomaticNamespace = ToIdiomaticNamespace(ns);
                            line = StringHelper.ReplaceAt(line, startIndex, ns.Length, idiomaticNamespace);
                        }
                    }
                }
            }
        }
    }

    /// <summary>Names of namespaces and their sub-namespaces should be idiomatic.</summary>
    private const string NamespaceNamingKey = "namespace_idiomatic_naming";
    /// <summary>
    /// Defaults to "None", which turns namespace conversion off.
    /// </summary>
    public static NamingStyle NamespaceNaming { get => AppHelper.GetEnumSetting<NamingStyle>(NamespaceNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(NamespaceNamingKey, value); }

    /// <summary>Names of methods should be idiomatic.</summary>
    private const string MethodNamingKey = "method_idiomatic_naming";
    public static NamingStyle MethodNaming { get => AppHelper.GetEnumSetting<NamingStyle>(MethodNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(MethodNamingKey, value); }

    /// <summary>Names of properties should be idiomatic.</summary>
    private const string PropertyNamingKey = "property_idiomatic_naming";
    public static NamingStyle PropertyNaming { get => AppHelper.GetEnumSetting<NamingStyle>(PropertyNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(PropertyNamingKey, value); }

    /// <summary>Names of fields should be idiomatic.</summary>
    private const string FieldNamingKey = "field_idiomatic_naming";
    public static NamingStyle FieldNaming { get => AppHelper.GetEnumSetting<NamingStyle>(FieldNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(FieldNamingKey, value); }

    /// <summary>Names of local variables should be idiomatic.</summary>
    private const string LocalNamingKey = "local_idiomatic_naming";
    public static NamingStyle LocalNaming { get => AppHelper.GetEnumSetting<NamingStyle>(LocalNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(LocalNamingKey, value); }

    /// <summary>Names of class constants should be idiomatic.</summary>
    private const string ClassConstantNamingKey = "class_constant_idiomatic_naming";
    /// <summary>
    /// Under Python, the default is AllCaps; every other target defaults to None. Local constants
    /// and enum values follow the same rule.
    /// </summary>
    public static NamingStyle ClassConstantNaming { get => CSharpCode.IsPython ? AppHelper.GetEnumSetting<NamingStyle>(ClassConstantNamingKey, "AllCaps", StyleNames) : AppHelper.GetEnumSetting<NamingStyle>(ClassConstantNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(ClassConstantNamingKey, value); }

    /// <summary>Names of local constants should be idiomatic.</summary>
    private const string LocalConstantNamingKey = "local_constant_naming_convention";
    public static NamingStyle LocalConstantNaming { get => CSharpCode.IsPython ? AppHelper.GetEnumSetting<NamingStyle>(LocalConstantNamingKey, "AllCaps", StyleNames) : AppHelper.GetEnumSetting<NamingStyle>(LocalConstantNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(LocalConstantNamingKey, value); }

    /// <summary>Names of enum constants should be idiomatic.</summary>
    private const string EnumValueNamingKey = "enum_value_idiomatic_naming";
    public static NamingStyle EnumValueNaming { get => CSharpCode.IsPython ? AppHelper.GetEnumSetting<NamingStyle>(EnumValueNamingKey, "AllCaps", StyleNames) : AppHelper.GetEnumSetting<NamingStyle>(EnumValueNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(EnumValueNamingKey, value); }

    /// <summary>Names of types should be idiomatic.</summary>
    private const string TypeNamingKey = "type_idiomatic_naming";
    public static NamingStyle TypeNaming { get => AppHelper.GetEnumSetting<NamingStyle>(TypeNamingKey, "None", StyleNames); set => AppHelper.SetEnumSetting(TypeNamingKey, value); }

    /// <summary>
    /// Styles each segment on its own and keeps the separators. For example, with UpperCamelCase,
    /// "foo_bar.baz" becomes "FooBar.Baz". Because ApplyStyle may add '@' to a segment that turns
    /// into a keyword, the result can hold several '@' characters.
    /// </summary>
    public static string ToIdiomaticNamespace(string namespaceName)
    {
        // For C++, a name containing "::" is turned into a dotted name, split, and joined back
        // with "::", so the original separators survive in the output.
        if (CSharpCode.IsCpp)
        {
            if (StringHelper.IndexOfOrdinal(namespaceName, "::") > -1)
            {
                namespaceName = namespaceName.Replace("::", ".");
                List<string> splitWords = WordHelper.Split(namespaceName, '.', false);
                string result = "";
                for (int i = 0; i < splitWords.Count; i++)
                {
                    if (i > 0)
                        result += "::";
                    result += ApplyStyle(splitWords[i], NamespaceNaming);
                }
                return result;
            }
            else
                return ApplyStyle(namespaceName, NamespaceNaming);
        }

        if (namespaceName.IndexOf('.') > -1)
        {
            List<string> splitWords = WordHelper.Split(namespaceName, '.', false);
            string result = "";
            for (int i = 0; i < splitWords.Count; i++)
            {
                if (i > 0)
                    result += ".";
                result += ApplyStyle(splitWords[i], NamespaceNaming);
            }
            return result;
        }
        return ApplyStyle(namespaceName, NamespaceNaming);
    }

    /// <summary>
    /// NamingStyle.None, and any value not listed, returns the name untouched with no keyword
    /// check. A styled result that KeywordValidator reports as a keyword gets '@' in front, which
    /// the TryGet methods ignore when they compare names.
    /// </summary>
    private static string ApplyStyle(string name, NamingStyle style)
    {
        string result;
        switch (style)
        {
            case NamingStyle.LowerCamelCase:
                result = ToLowerCamelCase(name);
                break;
            case NamingStyle.UpperCamelCase:
                result = ToUpperCamelCase(name);
                break;
            case NamingStyle.SnakeCase:
                result = ToSnakeCase(name);
                break;
            case NamingStyle.AllCaps:
                result = ToAllCaps(name);
                break;
            default:
                return name;
        }

        if (KeywordValidator.IsKeyword(result))
            return "@" + result;

        return result;
    }

    /// <summary>
    /// Returns true, with the styled name, only when the styled text minus its '@' differs from the
    /// input minus its '@'. Otherwise it returns false with an empty string, so an escaped keyword
    /// whose only change would be the '@' counts as unchanged.
    /// </summary>
    public static bool TryGetTypeName(string name, out string idiomaticName)
    {
        name = name.TrimStart('@');
        string id = ApplyStyle(name, TypeNaming);
        if (id.TrimStart('@') != name)
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// The Try result is thrown away, so an empty string means the name needs no rename.
    /// </summary>
    public static string GetLocalName(string name, bool isConstant)
    {
        string result;
        if (isConstant)
            TryGetLocalConstantName(name, out result);
        else
            TryGetLocalVariableName(name, out result);
        return result;
    }

    /// <summary>
    /// Static fields go through the class-constant rules, and other fields through the field rules.
    /// The this and base keywords are never renamed. An empty result means no rename.
    /// </summary>
    public static string GetFieldName(string name, bool isStatic, bool isPrivate)
    {
        string result;
        if (isStatic)
            TryGetClassConstantName(name, isPrivate, out result);
        else if (name != KeywordValidator.ThisKeyword && name != KeywordValidator.BaseKeyword)
            TryGetFieldName(name, isPrivate, out result);
        else
            result = "";
        return result;
    }

    /// <summary>
    /// Every style strips one leading underscore before the prefix is added back. For example, a
    /// private "_count" under LowerCamelCase becomes "count", then "_count" again, which equals the
    /// input, so the method returns false.
    /// </summary>
    public static bool TryGetFieldName(string name, bool isPrivate, out string idiomaticName)
    {
        // Note: This is used with non-static member variables (not local variables and not static class members).
        name = name.TrimStart('@');
        string id = ApplyStyle(name, FieldNaming);

        // The underscore is not added when the styled name already starts with '_', or starts with
        // '@' because it was escaped as a keyword.
        if (isPrivate && UseLeadingUnderscoreForPrivateFields && !id.StartsWith('_') && !id.StartsWith('@'))
            id = "_" + id;

        if (id.TrimStart('@') != name)
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// Certain method names are never renamed: "finalize" and "close" for Nightly, "Finalize" and
    /// "Dispose" for Java, and "Dispose" for script targets. An empty string means the name stays
    /// as it is.
    /// </summary>
    public static string GetMethodName(string name, bool isPrivate)
    {
        if (CSharpCode.IsNightly)
        {
            if (name == "finalize" || name == "close")
                return "";
        }
        else if (CSharpCode.IsJava)
        {
            if (name == "Finalize" || name == "Dispose")
                return "";
        }
        else if (CSharpCode.IsScriptTarget && name == "Dispose")
        {
            return "";
        }

        if (TryGetMethodName(name, isPrivate, out string idiomaticName))
            return idiomaticName;
        return "";
    }

    /// <summary>
    /// Names that NameRules reports as reserved are never renamed, even when the style would change
    /// them.
    /// </summary>
    public static bool TryGetPropertyName(string name, out string idiomaticName)
    {
        name = name.TrimStart('@');
        string id = ApplyStyle(name, PropertyNaming);
        if (id.TrimStart('@') != name && !NameRules.IsReserved(name))
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// A reserved name whose style would change it returns true with an empty idiomaticName. Direct
    /// callers must therefore treat an empty string as "no rename" even when the result is true;
    /// GetMethodName returns "" in both cases.
    /// </summary>
    public static bool TryGetMethodName(string name, bool isPrivate, out string idiomaticName)
    {
        name = name.TrimStart('@');
        string id = ApplyStyle(name, MethodNaming);
        if (id.TrimStart('@') != name)
        {
            if (!NameRules.IsReserved(name))
            {
                idiomaticName = id;
                return true;
            }
            idiomaticName = "";
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// Works like TryGetFieldName, except that the private underscore depends on
    /// UseLeadingUnderscoreForPrivateClassConstants, which defaults to false.
    /// </summary>
    public static bool TryGetClassConstantName(string name, bool isPrivate, out string idiomaticName)
    {
        // Note: This is used with static member variables and static class members, but not local constants.
        name = name.TrimStart('@');
        string id = ApplyStyle(name, ClassConstantNaming);

        if (isPrivate && UseLeadingUnderscoreForPrivateClassConstants && !id.StartsWith('_') && !id.StartsWith('@'))
            id = "_" + id;

        if (id.TrimStart('@') != name)
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// Reached only through GetLocalName, and uses the LocalConstantNaming style.
    /// </summary>
    private static bool TryGetLocalConstantName(string name, out string idiomaticName)
    {
        // Note: This is used with local constants, not static member variables or static class members.
        name = name.TrimStart('@');
        string id = ApplyStyle(name, LocalConstantNaming);
        if (id.TrimStart('@') != name)
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// Uses the same comparison rule as TryGetTypeName, with the EnumValueNaming style.
    /// </summary>
    public static bool TryGetEnumValueName(string name, out string idiomaticName)
    {
        name = name.TrimStart('@');
        string id = ApplyStyle(name, EnumValueNaming);
        if (id.TrimStart('@') != name)
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// Uses the same comparison rule as TryGetTypeName, with the LocalNaming style.
    /// </summary>
    public static bool TryGetLocalVariableName(string name, out string idiomaticName)
    {
        name = name.TrimStart('@');
        string id = ApplyStyle(name, LocalNaming);
        if (id.TrimStart('@') != name)
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// AddNamespace uses this to decide whether a namespace is worth registering.
    /// </summary>
    public static bool TryGetNamespaceName(string name, out string idiomaticName)
    {
        name = name.TrimStart('@');
        string id = ApplyStyle(name, NamespaceNaming);
        if (id.TrimStart('@') != name)
        {
            idiomaticName = id;
            return true;
        }
        idiomaticName = "";
        return false;
    }

    /// <summary>
    /// The name must not be empty, because name[0] is read at once. One leading underscore is
    /// dropped, and a single character is simply uppercased.
    /// </summary>
    private static string ToUpperCamelCase(string name)
    {
        if (name[0] == '_' && name.Length > 1)
            name = name.Substring(1);

        if (name.Length == 1)
            return name.ToUpper();

        // An all-caps name with no underscore stays as it is ("URL" stays "URL"). One with
        // underscores is lowercased first, so "MAX_SIZE" becomes "max_size" and then "MaxSize".
        // Names with no letters at all also pass this test.
        if (name == name.ToUpper())
        {
            if (name.IndexOf('_') == -1)
                return name;
            else
                name = name.ToLower();
        }

        string result;
        if (SyntaxHelper.IsLetter(name[0]))
            result = char.ToUpper(name[0]).ToString();
        else
            result = name[0].ToString();

        // An underscore before a letter is removed and the letter is capitalized. A dot before a
        // letter is kept and the letter is capitalized. An underscore before a non-letter stays,
        // so "a_1" becomes "A_1".
        for (int i = 1; i < name.Length; i++)
        {
            if (name[i] == '_' && i + 1 < name.Length && SyntaxHelper.IsLetter(name[i + 1]))
            {
                result += char.ToUpper(name[i + 1]);
                i++;
            }
            else if (name[i] == '.' && i + 1 < name.Length && SyntaxHelper.IsLetter(name[i + 1]))
            {
                result += "." + char.ToUpper(name[i + 1]);
                i++;
            }
            else
                result += name[i];
        }
        return result;
    }

    /// <summary>
    /// Uses the same steps as ToUpperCamelCase, except that dots get no special handling and the
    /// first letter is lowercased.
    /// </summary>
    private static string ToLowerCamelCase(string name)
    {
        if (name[0] == '_' && name.Length > 1)
            name = name.Substring(1);

        if (name.Length == 1)
            return name.ToLower();

        // An all-caps name with no underscore only has its first character lowered ("URL" becomes
        // "uRL"). One with underscores is lowercased first, so "MAX_SIZE" becomes "maxSize".
        if (name == name.ToUpper())
        {
            if (name.IndexOf('_') == -1)
                return char.ToLower(name[0]) + name.Substring(1);
            else
                name = name.ToLower();
        }

        string result;
        if (SyntaxHelper.IsLetter(name[0]))
            result = char.ToLower(name[0]).ToString();
        else
            result = name[0].ToString();

        for (int i = 1; i < name.Length; i++)
        {
            if (name[i] == '_' && i + 1 < name.Length && SyntaxHelper.IsLetter(name[i + 1]))
            {
                result += char.ToUpper(name[i + 1]);
                i++;
            }
            else
                result += name[i];
        }
        return result;
    }

    /// <summary>
    /// An all-caps name such as "MAX_SIZE" is just lowercased to "max_size". Other names are
    /// lowercased letter by letter, with underscores inserted at word boundaries.
    /// </summary>
    private static string ToSnakeCase(string name)
    {
        if (name[0] == '_' && name.Length > 1)
            name = name.Substring(1);

        if (name.Length == 1)
            return name.ToLower();

        if (name == name.ToUpper())
            return name.ToLower();

        string result;
        if (SyntaxHelper.IsLetter(name[0]))
            result = char.ToLower(name[0]).ToString();
        else
            result = name[0].ToString();

        // Make all capital letters lower-case and add underscores in between them when they're not already there.
        bool prevWasUnderscore = false;
        // Despite its name, prevWasUpper is true after a lowercase letter. An underscore goes in
        // front of an uppercase letter only when the character before it in the loop was a
        // lowercase letter. So "getHTTPResponse" becomes "get_httpresponse", and existing
        // underscores are never doubled.
        bool prevWasUpper = false;
        for (int i = 1; i < name.Length; i++)
        {
            if (SyntaxHelper.IsLetter(name[i]))
            {
                if (char.IsUpper(name[i]))
                {
                    if (!prevWasUnderscore)
                    {
                        if (prevWasUpper)
                            result += "_";
                    }
                    prevWasUpper = false;
                }
                else
                    prevWasUpper = true;

                result += char.ToLower(name[i]);
                prevWasUnderscore = false;
            }
            else if (name[i] == '_')
            {
                result += name[i];
                prevWasUnderscore = true;
                prevWasUpper = false;
            }
            else
            {
                result += name[i];
                prevWasUnderscore = false;
                prevWasUpper = false;
            }
        }
        return result;
    }

    /// <summary>
    /// One leading underscore is dropped. An underscore is then inserted before any uppercase
    /// letter whose previous character is neither '_' nor uppercase, and every letter is
    /// uppercased. For example, "maxSize" becomes "MAX_SIZE" and "v2Name" becomes "V2_NAME", while
    /// "MAX" stays "MAX".
    /// </summary>
    private static string ToAllCaps(string name)
    {
        if (name[0] == '_' && name.Length > 1)
            name = name.Substring(1);

        string result = "";
        for (int i = 0; i < name.Length; i++)
        {
            if (i > 0 && char.IsUpper(name[i]) && name[i - 1] != '_' && !char.IsUpper(name[i - 1]))
                result += '_';
            if (SyntaxHelper.IsLetter(name[i]))
                result += char.ToUpper(name[i]);
            else
                result += name[i];
        }
        return result;
    }

    /// <summary>
    /// For each declared type whose name TypeNaming would change, rewrites its whole-word
    /// occurrences in the line, unless IdentifierFilter excludes that name with its qualifier or
    /// ignores that position.
    /// </summary>
    public static void ConvertTypeNames(ref string line)
    {
        if (TypeNaming == NamingStyle.None)
            return;

        // Holds the renames already done in this line, keyed by the original text. It maps a plain
        // name to its new name, or a qualified text such as "outer.inner" to "outer.Inner".
        Dictionary<string, string> convertedNames = new();

        foreach (TypeDeclaration change in ConversionOutput.Current.Types)
        {
            if (TryGetTypeName(change.Name, out string alteredName))
            {
                int startIndex = -1;
                while ((startIndex = WordHelper.FindWord(line, change.Name, startIndex + 1, true)) > -1)
                {
                    if (AppCore.Cancel) return;

                    int endIndex = startIndex + change.Name.Length;

                    string currentName;
                    int ix;
                    // For a qualified occurrence, currentName covers the span from the word before
                    // the separator to the end of the match. Earlier renames in this line are
                    // reversed on that span, so the filters see the original qualified name.
                    if (SyntaxHelper.TryGetPrecedingSeparator(line, startIndex, out int spaceIx))
                    {
                        string prevWord = SyntaxHelper.GetWordEndingAt(line, spaceIx - 1);
                        ix = StringHelper.LastIndexOfOrdinal(line, prevWord, spaceIx);
                        currentName = line[ix..endIndex];
                        foreach (string key in convertedNames.Keys)
                            currentName = WordHelper.ReplaceWord(currentName, convertedNames[key], key, false, true);
                    }
                    else
                    {
                        ix = startIndex;
                        currentName = change.Name;
                    }

                    if (IdentifierFilter.IsNotExcluded(currentName, change.Qualifier) &&
                        !IdentifierFilter.IsIgnoredAt(line, ix, currentName, false))
                    {
                        line = StringHelper.ReplaceAt(line, startIndex, change.Name.Length, alteredName);
                        // A qualified match is recorded with only its last segment renamed. A
                        // plain match is recorded under its bare name, and TryAdd keeps the first
                        // mapping when the name is found again.
                        if (currentName.Length > change.Name.Length && StringHelper.EndsWithOrdinal(currentName, "." + change.Name))
                        {
                            if (!convertedNames.ContainsKey(currentName))
                            {
                                string newName2 = currentName.Substring(0, currentName.Length - ("." + change.Name).Length);
                                convertedNames.Add(currentName, newName2 + "." + alteredName);
                            }
                        }
                        else
                            convertedNames.TryAdd(change.Name, alteredName);
                    }
                }
            }
        }
    }
}

/// <summary>
/// Qualifies references to a type's fields and applies that type's member renames to a line. A list
/// passed to the constructor as null turns off that part of the work.
/// </summary>
internal sealed class TypeMemberQualifier
{
    private readonly string _typeName;
    private readonly string _typeSuffix;
    private readonly string _qualifier;

    /// <summary>
    /// The constructor replaces these initial lists with the arguments, which may be null;
    /// HasMemberRenames and HasFieldNames report exactly that.
    /// </summary>
    private readonly List<MemberRename> _memberRenames = [];
    private readonly List<string> _fieldNames = [];
    public TypeMemberQualifier(string typeName, string typeSuffix, List<MemberRename> memberRenames, List<string> fieldNames, string qualifier)
    {
        _typeName = typeName;
        _typeSuffix = typeSuffix;
        _memberRenames = memberRenames;
        _qualifier = qualifier;
        _fieldNames = fieldNames;
    }

    public bool HasMemberRenames => _memberRenames != null;
    public bool HasFieldNames => _fieldNames != null;

    public void QualifyMembers(ref string line, bool inStaticContext)
    {
        if (_fieldNames != null)
        {
            for (int i = 0; i < _fieldNames.Count; i++)
            {
                int startIndex = -1;
                while ((startIndex = WordHelper.FindIdentifier(line, _fieldNames[i], startIndex + 1, true)) > -1)
                {
                    if (AppCore.Cancel)
                        return;

                    // Builds the qualified reference as qualifier, type name plus suffix, and
                    // field. For example, qualifier "ns", type "Foo", empty suffix and field
                    // "count" give "ns.Foo.count".
                    string newName = (_qualifier.Length > 0 ? _qualifier + "." : "") + _typeName + _typeSuffix + "." + _fieldNames[i];

                    if (!IdentifierFilter.IsIgnoredAt(line, startIndex, _fieldNames[i], false))
                    {
                        int endIndex = startIndex + _fieldNames[i].Length;
                        // When the built name ends with '?' and the match is followed directly by
                        // '.', the '?' is dropped before the replacement.
                        if (newName.EndsWith('?') && endIndex < line.Length && line[endIndex] == '.')
                            line = StringHelper.ReplaceAt(line, startIndex, _fieldNames[i].Length, newName.TrimEnd('?'));
                        else
                            line = StringHelper.ReplaceAt(line, startIndex, _fieldNames[i].Length, newName);
                        // Moves startIndex past the inserted prefix, so the next search starts
                        // just inside the field name and does not find it again. For example, a
                        // prefix "ns.Foo." (7 characters) on a match at 4 gives 11, and the search
                        // resumes at 12.
                        startIndex += (_qualifier.Length > 0 ? _qualifier.Length + 1 : 0) + _typeName.Length + _typeSuffix.Length + 1;
                    }
                }
            }
        }

        if (_memberRenames != null)
        {
            for (int i = 0; i < _memberRenames.Count; i++)
                _memberRenames[i].Apply(ref line, _typeName, _typeSuffix, inStaticContext);
        }
    }

    /// <summary>
    /// Lines without a '.' hold no member access and are skipped. Only the member renames run here;
    /// field names are not qualified.
    /// </summary>
    public void QualifyFieldAccess(ref string line)
    {
        if (!line.Contains('.'))
            return;

        if (_memberRenames != null)
        {
            for (int i = 0; i < _memberRenames.Count; i++)
                _memberRenames[i].ApplyToFieldAccess(ref line, _typeName, _typeSuffix);
        }
    }
}

/// <summary>
/// When a converted class extends one of the listed Java collection types, bare calls to inherited
/// methods get KeywordValidator.ThisKeyword and '.' in front. Any method name that
/// ConversionOutput.Current declares itself is left alone. Each base type is recognized by its
/// simple and its java.util name; unknown base types change nothing.
/// </summary>
internal static class InheritedCollectionMethods
{
    public static void QualifyInheritedMethods(ref string line, string baseTypeName)
    {
        switch (baseTypeName)
        {
            case "java.util.LinkedList":
            case "LinkedList":
            case "java.util.Queue":
            case "Queue":
                QualifyQueueMethods(ref line);
                break;
            case "java.util.TreeSet":
            case "TreeSet":
                QualifyTreeSetMethods(ref line);
                break;
            case "java.util.ArrayList":
            case "ArrayList":
            case "java.util.Vector":
            case "Vector":
                QualifyListMethods(ref line);
                break;
            case "java.util.TreeMap":
            case "java.util.HashMap":
            case "java.util.EnumMap":
            case "TreeMap":
            case "HashMap":
            case "EnumMap":
            case "java.util.Hashtable":
            case "Hashtable":
            case "java.util.Map":
            case "Map":
                QualifyMapMethods(ref line);
                break;
            case "ConcurrentHashMap":
            case "java.util.concurrent.ConcurrentHashMap":
                QualifyConcurrentMapMethods(ref line);
                break;
            case "java.util.HashSet":
            case "HashSet":
                QualifySetMethods(ref line);
                break;
            case "java.util.Stack":
            case "Stack":
                QualifyStackMethods(ref line);
                break;
        }
    }

    // Contains methods available in Dictionary, SortedDictionary, Hashtable, NavigableMap, and EnumMap.
    private static readonly IReadOnlyList<string> MapMethods = new[] { "isEmpty", "size", "add", "clear", "contains", "remove", "putAll", "entrySet", "containsKey", "containsValue", "values", "elements", "keys", "get", "put"};

    // Contains methods available in Dictionary, Hashtable, and EnumMap.
    private static void QualifyMapMethods(ref string line)
    {
        // If ThisKeyword is "this", then "x = size();" becomes "x = this.size();", unless the
        // output declares its own "size" method.
        foreach (string i in MapMethods)
        {
            bool isMapMethod = ConversionOutput.Current.DeclaresMethod(i);
            if (!isMapMethod)
                line = WordHelper.ReplaceWord(line, i, KeywordValidator.ThisKeyword + "." + i, true, true);
        }
    }

    // Contains the methods available to java.util.concurrent.ConcurrentHashMap, but not Hashtable nor Dictionary.
    private static readonly IReadOnlyList<string> ConcurrentMapMethods = new[] { "putIfAbsent" };

    // Contains methods available in ConcurrentHashMap.
    private static void QualifyConcurrentMapMethods(ref string line)
    {
        // The map methods come first, followed by the names that only the concurrent map has.
        QualifyMapMethods(ref line);

        foreach (string i in ConcurrentMapMethods)
        {
            bool isMapMethod = ConversionOutput.Current.DeclaresMethod(i);
            if (!isMapMethod)
                line = WordHelper.ReplaceWord(line, i, KeywordValidator.ThisKeyword + "." + i, true, true);
        }
    }

    // Contains methods available in HashSet, LinkedHashSet, SortedSet, NavigableSet, and TreeSet.
    private static void QualifySetMethods(ref string line)
    {
        // Sets have no extra methods here, only the common collection list.
        QualifyCollectionMethods(ref line);
    }

    // Contains the methods available to Vector, but not ArrayList.
    private static readonly IReadOnlyList<string> VectorMethods = new[] { "trimToSize", "indexOf", "ensureCapacity", "set", "get", "addAll", "removeRange", "firstElement", "lastElement",
        "addElement", "copyInto", "setElementAt", "elementAt", "removeAllElements", "removeElement", "removeElementAt", "setSize", "insertElementAt" };

    // Contains methods available in ArrayList (and also in Vector).
    private static void QualifyListMethods(ref string line)
    {
        // ArrayList also runs through the Vector-only list, so names such as "get" and "set" are
        // qualified for both ArrayList and Vector.
        QualifyCollectionMethods(ref line);

        foreach (string i in VectorMethods)
        {
            bool isCollectionMethod = ConversionOutput.Current.DeclaresMethod(i);
            if (!isCollectionMethod)
                line = WordHelper.ReplaceWord(line, i, KeywordValidator.ThisKeyword + "." + i, true, true);
        }
    }

    // Contains the methods available to LinkedList and Deque, but not Queue.
    private static readonly IReadOnlyList<string> DequeMethods = new[] { "poll", "offer", "peek", "element", "addFirst", "addLast", "getFirst", "getLast", "removeFirst", "removeLast" };

    // Contains methods available in LinkedList, Deque, and Queue.
    private static void QualifyQueueMethods(ref string line)
    {
        // Queue also runs through the Deque list; LinkedList and Queue share this path.
        QualifyCollectionMethods(ref line);

        foreach (string i in DequeMethods)
        {
            bool isCollectionMethod = ConversionOutput.Current.DeclaresMethod(i);
            if (!isCollectionMethod)
                line = WordHelper.ReplaceWord(line, i, KeywordValidator.ThisKeyword + "." + i, true, true);
        }
    }

    // Contains the methods available to NavigableSet and TreeSet, but not other collections.
    private static readonly IReadOnlyList<string> NavigableSetMethods = new[] { "first", "last" };

    // Contains methods available in TreeSet.
    private static void QualifyTreeSetMethods(ref string line)
    {
        // TreeSet adds only "first" and "last" to the common collection list.
        QualifyCollectionMethods(ref line);

        foreach (string i in NavigableSetMethods)
        {
            bool isCollectionMethod = ConversionOutput.Current.DeclaresMethod(i);
            if (!isCollectionMethod)
                line = WordHelper.ReplaceWord(line, i, KeywordValidator.ThisKeyword + "." + i, true, true);
        }
    }

    // Contains the methods available to Stack, but not Deque.
    private static readonly IReadOnlyList<string> StackMethods = [ "search", "peek", "pop", "push",  "empty" ];

    // Contains methods available in Stack.
    private static void QualifyStackMethods(ref string line)
    {
        // The Stack list contains "peek", just as the Deque list does, but the two lists are never
        // used on the same line.
        QualifyCollectionMethods(ref line);

        foreach (string i in StackMethods)
        {
            bool isCollectionMethod = ConversionOutput.Current.DeclaresMethod(i);
            if (!isCollectionMethod)
                line = WordHelper.ReplaceWord(line, i, KeywordValidator.ThisKeyword + "." + i, true, true);
        }
    }

    // Contains methods available to all collections.
    private static readonly IReadOnlyList<string> CollectionMethods = new[] { "toArray", "isEmpty", "size", "add", "clear", "contains", "remove", "retainAll", "removeAll", "containsAll" };

    // Contains methods available in List, ArrayList, Queue, Deque, Set, HashSet, Collection, Vector, Stack, LinkedList, SortedSet, NavigableSet, and TreeSet.
    private static void QualifyCollectionMethods(ref string line)
    {
        // Every collection path except the map paths starts with this list; QualifyMapMethods
        // carries its own list.
        foreach (string i in CollectionMethods)
        {
            bool isCollectionMethod = ConversionOutput.Current.DeclaresMethod(i);
            if (!isCollectionMethod)
                line = WordHelper.ReplaceWord(line, i, KeywordValidator.ThisKeyword + "." + i, true, true);
        }
    }
}

public static partial class IdiomaticNaming
{
    /// <summary>
    /// Forwards to GetMethodName and returns its result unchanged, including the empty string for
    /// names that are not renamed.
    /// </summary>
    public static string _g689(string name, bool isPrivate) => GetMethodName(name, isPrivate);
}
