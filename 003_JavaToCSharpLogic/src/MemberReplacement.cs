/*
 * Describes one source-language member (a method, field or constructor, identified by name, static
 * or instance kind and parameter count) together with the code that should replace its uses, and
 * rewrites converted code text to apply that replacement. Constructor calls are rewritten by
 * ReplaceConstructorCalls. Static calls and field reads are handled by ReplaceStaticUsages, which
 * locates each use and hands it to ReplaceStaticUsage. Dotted uses on an object go through
 * TryReplaceInstanceUsage. Each rewrite edits a code string passed by reference and rebuilds
 * argument lists through BuildArguments from the ReplacementArguments template. Names written by
 * the static and instance rewrites, apart from constructor-style replacements, carry the
 * ConverterNameManglePostfix marker that MemberReplacements.RemoveNameManglePostfix later strips,
 * and a replacement marked RequiresHelper reports itself through HelperTracker.MarkRequired.
 */
using System.Collections.Generic;
using System.Text;

/// <summary>
/// This class represents a C++ class member.  For example, a method.
/// </summary>
public sealed partial class MemberReplacement
{
    /// <summary>
    /// Call shape handed to MemberUsageFinder by ReplaceStaticUsages so that only calls fitting
    /// this member are matched; it stays null for fields.
    /// </summary>
    private readonly MethodSignature signature;
    public string Name {get;}
    public bool IsInstance {get;}
    public bool IsMethod {get;}
    public bool IsConstructor {get;}
    public int ParameterCount {get;}
    public string ReplacementName {get;}
    public bool ReplacementIsInstance {get;}
    /// <summary>
    /// In the static and instance rewrites, chooses between emitting an argument list rebuilt from
    /// ReplacementArguments and emitting no argument list at all.
    /// </summary>
    public bool HasReplacementArguments {get;}
    public bool ReplacementIsConstructor {get;}
    public string ReplacementClass {get;}
    /// <summary>
    /// One-based position of the argument that becomes the receiver when a static method is
    /// replaced by an instance one; values below 1 make ReplaceStaticUsage leave the call
    /// unchanged.
    /// </summary>
    public int InstanceArgumentIndex {get;}
    public bool RequiresHelper {get;}
    /// <summary>
    /// Comma-separated template for the new argument list: An refers to the nth original argument,
    /// the word instance to the receiver text, and anything else is copied as written; see
    /// BuildArguments.
    /// </summary>
    public string ReplacementArguments {get;}
    public MemberReplacement(string name, bool isInstance, bool isMethod, bool isConstructor, int parameterCount, string replacementName, bool replacementIsInstance, bool hasReplacementArguments, bool replacementIsConstructor, string replacementClass, int instanceArgumentIndex, bool requiresHelper, string replacementArguments)
    {
        Name = name;
        IsInstance = isInstance;
        IsMethod = isMethod;
        IsConstructor = isConstructor;
        ParameterCount = parameterCount;
        ReplacementName = replacementName;
        ReplacementIsInstance = replacementIsInstance;
        HasReplacementArguments = hasReplacementArguments;
        ReplacementIsConstructor = replacementIsConstructor;
        ReplacementClass = replacementClass;
        InstanceArgumentIndex = instanceArgumentIndex;
        RequiresHelper = requiresHelper;
        ReplacementArguments = replacementArguments;
        // Methods and constructors get a signature with ParameterCount passed as both count
        // arguments and the static flag set to the inverse of IsInstance, so the usage finder is
        // given this member's arity and static kind.
        if (IsMethod || IsConstructor)
        {
            signature = new MethodSignature(name, true, IsConstructor, false, ParameterCount, ParameterCount, false, !IsInstance, false);
        }
        else
        {
            signature = null;
        }
    }
    /// <summary>
    /// Returns a new instance with the same values; the signature is rebuilt by the constructor
    /// rather than shared with this one.
    /// </summary>
    public MemberReplacement Clone
    {
        get
        {
            return (new MemberReplacement(Name, IsInstance, IsMethod, IsConstructor, ParameterCount, ReplacementName, ReplacementIsInstance, HasReplacementArguments, ReplacementIsConstructor, ReplacementClass, InstanceArgumentIndex, RequiresHelper, ReplacementArguments));
        }
    }
    /// <summary>
    /// Readable kind label. IsConstructor is only consulted for static members, so an instance
    /// member is described as a method or a field purely by IsMethod.
    /// </summary>
    public string KindDescription
    {
        get
        {
            if (IsInstance)
            {
                if (IsMethod)
                    return ("instance method");
                else
                    return ("instance field");
            }
            else
            {
                if (IsConstructor)
                    return ("constructor");
                else if (IsMethod)
                    return ("static method");
                else
                    return ("static field");
            }
        }
    }
    /// <summary>
    /// Renames uses in place when this non-constructor member matches the given name, instance kind
    /// and parameter count exactly. Every whole-word occurrence of name in code is replaced, and
    /// the new name is returned through the ref parameter. A static replacement is refused unless
    /// its class is the class currently being converted. Example: a size member with
    /// ReplacementName length turns each whole word size into length and sets name to length.
    /// </summary>
    public bool TryRenameMember(ref string code, int parameterCount, ref string name, bool isInstance)
    {
        if (!IsConstructor && !ReplacementIsConstructor && IsInstance == isInstance && ParameterCount == parameterCount && Name == name)
        {
            if (!ReplacementIsInstance && ReplacementClass != ConversionState.Current.CurrentClassName)
                return false;
            code = StringUtilities.ReplaceWholeWord(code, name, ReplacementName, false, true);
            name = ReplacementName;
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// With matchConstructor set, any constructor with the same parameter count matches, and name
    /// and kind are ignored; otherwise name, instance kind, method kind and parameter count must
    /// all be equal. A constructor request that fails never falls back to a name comparison.
    /// </summary>
    public bool Matches(string name, bool matchConstructor, bool isInstance, bool isMethod, int parameterCount)
    {
        if (matchConstructor)
        {
            if (IsConstructor && ParameterCount == parameterCount)
                return true;
        }
        else if (Name == name && IsInstance == isInstance && IsMethod == isMethod && ParameterCount == parameterCount)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Rewrites each new className(...) expression whose top-level argument count equals
    /// ParameterCount into ReplacementClass.ReplacementName followed by an argument list built from
    /// the template. Example: with ReplacementClass Bar, ReplacementName create and template A2,
    /// A1, the expression new Foo(x, y) becomes Bar.create(y, x); an empty template gives
    /// Bar.create(). A dot separator is always used, and no marker is added.
    /// </summary>
    public void ReplaceConstructorCalls(ref string code, string className)
    {
        int position = -1;
        // Each search starts one character past the previous hit, so after a replacement the scan
        // continues from inside the rewritten text.
        while ((position = StringUtilities.IndexOfText(code, Keywords.New + " " + className + "(", position + 1, true)) > -1)
        {
            if (AppCore.CancelRequested)
                return;
            // The opening parenthesis is the one ending the matched text; a call without a
            // matching closing parenthesis is skipped.
            int openIndex = code.IndexOf('(', position);
            int closeIndex = BracketUtilities.FindClosingParenthesis(code, openIndex);
            if (closeIndex > -1)
            {
                string arguments = BracketUtilities.GetParenthesizedText(code, openIndex, closeIndex);
                // An empty argument list counts as zero arguments; otherwise only commas at the
                // top nesting level are counted, so a nested call such as f(a, b) stays one
                // argument.
                if ((arguments.Length == 0 && ParameterCount == 0) || (arguments.Length > 0 && StringUtilities.SplitTopLevel(arguments, ',', false).Count == ParameterCount))
                {
                    string newArguments = BuildArguments(code, openIndex, "");
                    string replacement = ReplacementClass + "." + ReplacementName + newArguments;
                    code = StringEditing.ReplaceRange(code, position, 1 + closeIndex - position, replacement);
                    if (RequiresHelper)
                        HelperTracker.MarkRequired();
                }
            }
        }
    }
    /// <summary>
    /// Finds every whole-word occurrence of Name and asks MemberUsageFinder whether it is a use of
    /// this member within className. The use may be a constructor call, a method call matched
    /// against the signature, or a field access. Each confirmed use, from start to end, is
    /// rewritten by ReplaceStaticUsage. The search then resumes one character after the occurrence.
    /// </summary>
    internal void ReplaceStaticUsages(ref string code, string className, List<string> lines, int lineIndex, CodeOrigin origin)
    {
        bool wholeWord = true;
        if (IsMethod)
        {
            int position = -1;
            while ((position = StringUtilities.IndexOfWholeWord(code, Name, position + 1, wholeWord)) > -1)
            {
                if (AppCore.CancelRequested)
                    return;
                if (IsConstructor)
                {
                    if (MemberUsageFinder.TryMatchConstructorCall(code, Name, position, out string qualifier, out int start, out int end, false, signature, null, false, false))
                    {
                        string usage = code.Substring(start, end - start);
                        int originalStart = start;
                        ReplaceStaticUsage(ref code, usage, ref start, ref end);
                        position += (start - originalStart);
                    }
                }
                else
                {
                    if (MemberUsageFinder.TryMatchMethodCall(code, Name, position, SearchScope.Global, className, 0, null, out string qualifier, out int start, out int end, out string memberType, false, ConversionState.Current.Declarations, signature, false, origin, null, false, false, false, false))
                    {
                        string usage = code.Substring(start, end - start);
                        int originalStart = start;
                        ReplaceStaticUsage(ref code, usage, ref start, ref end);
                        position += (start - originalStart);
                    }
                }
            }
        }
        else
        {
            int position = -1;
            while ((position = StringUtilities.IndexOfWholeWord(code, Name, position + 1, wholeWord)) > -1)
            {
                if (AppCore.CancelRequested)
                    return;
                if (MemberUsageFinder.TryMatchFieldAccess(code, Name, position, SearchScope.Global, true, className, 0, null, out string qualifier, out int start, out int end, false, ConversionState.Current.Declarations, false, origin, false))
                {
                    string usage = code.Substring(start, end - start);
                    int originalStart = start;
                    ReplaceStaticUsage(ref code, usage, ref start, ref end);
                    position += (start - originalStart);
                }
            }
        }
    }
    /// <summary>
    /// Rewrites one static use spanning start to end. Instance members are ignored, and a method
    /// use must include its closing parenthesis. The C++ target reaches an instance with -&gt; and
    /// a class member with ::, while other targets use a dot for both.
    /// </summary>
    public void ReplaceStaticUsage(ref string code, string usage, ref int start, ref int end)
    {
        if (IsInstance)
            return;
        if (IsMethod && !usage.EndsWith(')'))
            return;
        if (RequiresHelper)
            HelperTracker.MarkRequired();
        string instanceSeparator;
        string staticSeparator;
        if (ConversionOptions.TargetIsCpp)
        {
            instanceSeparator = "->";
            staticSeparator = "::";
        }
        else
        {
            instanceSeparator = ".";
            staticSeparator = ".";
        }
        if (ReplacementIsInstance)
        {
            if (IsMethod)
            {
                // InstanceArgumentIndex is one-based; without a valid index there is no receiver
                // to move, so the call is left as it is.
                if (InstanceArgumentIndex < 1)
                    return;
                // The use ends with its closing parenthesis, so searching back from end - 1 finds
                // the call's opening parenthesis.
                int openIndex = BracketUtilities.FindOpeningParenthesis(code, end - 1);
                if (openIndex == -1)
                    return;
                string arguments = BracketUtilities.GetParenthesizedText(code, openIndex);
                // A call without arguments falls through unchanged, as does a static field whose
                // replacement is an instance member.
                if (arguments.Length > 0)
                {
                    List<string> argumentList = StringUtilities.SplitTopLevel(arguments, ',', false);
                    if (argumentList.Count < InstanceArgumentIndex)
                        return;
                    // Example: for Util.len(s) with InstanceArgumentIndex 1 and ReplacementName
                    // size, s becomes the receiver. On non-C++ targets this gives
                    // s.sizeConverterNameManglePostfix, with no parentheses unless
                    // HasReplacementArguments is set.
                    string instance = argumentList[InstanceArgumentIndex - 1].Trim();
                    string replacement;
                    if (HasReplacementArguments)
                    {
                        string newArguments = BuildArguments(code, openIndex, "");
                        replacement = instance + instanceSeparator + ReplacementName + "ConverterNameManglePostfix" + newArguments;
                    }
                    else
                    {
                        replacement = instance + instanceSeparator + ReplacementName + "ConverterNameManglePostfix";
                    }
                    code = StringEditing.ReplaceRange(code, start, end - start, replacement);
                    // end is set from the length of the original use text.
                    end = start + usage.Length;
                    return;
                }
            }
        }
        else
        {
            string replacement;
            if (IsMethod)
            {
                if (HasReplacementArguments)
                {
                    int openIndex = BracketUtilities.FindOpeningParenthesis(code, end - 1);
                    if (openIndex == -1)
                        return;
                    string newArguments = BuildArguments(code, openIndex, "");
                    // Example: for a static call Old.f(a, b) with template A2, the result is
                    // ReplacementClass, the separator, ReplacementName and the marker, followed by
                    // (b).
                    replacement = ReplacementClass + staticSeparator + ReplacementName + "ConverterNameManglePostfix" + newArguments;
                }
                else if (ReplacementIsConstructor)
                {
                    int openIndex = BracketUtilities.FindOpeningParenthesis(code, end - 1);
                    if (openIndex == -1)
                        return;
                    string newArguments = BuildArguments(code, openIndex, "");
                    // A constructor replacement produces new ReplacementClass(...) with the
                    // rebuilt arguments and no marker.
                    replacement = Keywords.New + " " + ReplacementClass + newArguments;
                }
                else
                {
                    // Without replacement arguments, the original parenthesized arguments are
                    // dropped along with the rest of the use.
                    replacement = ReplacementClass + staticSeparator + ReplacementName + "ConverterNameManglePostfix";
                }
            }
            else
            {
                if (HasReplacementArguments)
                {
                    // A field has no original arguments, so the template is inserted as written,
                    // without An substitution.
                    string newArguments = "(" + ReplacementArguments + ")";
                    replacement = ReplacementClass + staticSeparator + ReplacementName + "ConverterNameManglePostfix" + newArguments;
                }
                else
                {
                    replacement = ReplacementClass + staticSeparator + ReplacementName + "ConverterNameManglePostfix";
                }
            }
            code = StringEditing.ReplaceRange(code, start, end - start, replacement);
            // end is moved to just past the inserted replacement.
            end = start + replacement.Length;
        }
    }
    /// <summary>
    /// Tries to rewrite instance.Name at dotIndex without line or output context, passing nulls and
    /// false flags to the full overload.
    /// </summary>
    public bool TryReplaceInstanceUsage(ref string code, string instance, ref int instanceStart, ref int dotIndex)
    {
        int lineIndex = 0;
        return TryReplaceInstanceUsage(ref code, instance, ref instanceStart, ref dotIndex, null, ref lineIndex, null, false, false);
    }
    /// <summary>
    /// First checks that the text at dotIndex is a use of this instance member. For methods that
    /// means .Name( or the generic form .Name&lt;...&gt;( with exactly ParameterCount top-level
    /// arguments; for fields it means .Name not followed by ( or &lt;. On a match, the arguments
    /// are rewritten first: they lie to the right of the name, so dotIndex, instanceStart and
    /// openIndex stay valid. Only then is the name, or the whole instance.Name prefix, replaced.
    /// Returns false without editing code when there is no match.
    /// </summary>
    private bool TryReplaceInstanceUsage(ref string code, string instance, ref int instanceStart, ref int dotIndex, List<string> lines, ref int lineIndex, StringBuilder output, bool option1, bool option2)
    {
        if (!IsInstance)
            return false;
        if (dotIndex >= code.Length)
            return false;
        string staticSeparator;
        if (ConversionOptions.TargetIsCpp)
            staticSeparator = "::";
        else
            staticSeparator = ".";
        int openIndex = -1;
        if (IsMethod)
        {
            string arguments;
            // A generic call such as .get<T>(x) needs its closing angle bracket and then a
            // parenthesis, possibly after whitespace; openIndex becomes that parenthesis.
            if (StringUtilities.MatchesAt(code, dotIndex, "." + Name + "<", false, true))
            {
                int angleOpen = code.IndexOf('<', dotIndex);
                int angleClose = BracketUtilities.FindClosingAngleBracket(code, angleOpen);
                if (angleClose == -1)
                    return false;
                if (angleClose + 1 >= code.Length || StringUtilities.NextNonWhitespaceChar(code, angleClose + 1) != '(')
                    return false;
                openIndex = code.IndexOf('(', angleClose + 1);
            }
            else if (!StringUtilities.MatchesAt(code, dotIndex, "." + Name + "(", false, true))
                return false;
            // In the plain form, the parenthesis directly follows the name.
            if (openIndex == -1)
                openIndex = dotIndex + 1 + Name.Length;
            arguments = BracketUtilities.GetParenthesizedText(code, openIndex);
            if (arguments.Length == 0)
            {
                if (ParameterCount > 0)
                    return false;
            }
            else
            {
                if (StringUtilities.SplitTopLevel(arguments, ',', false).Count != ParameterCount)
                    return false;
            }
        }
        else
        {
            if (!StringUtilities.MatchesAt(code, dotIndex, "." + Name, false, true) || StringUtilities.MatchesAt(code, dotIndex, "." + Name + "(", false, true) || StringUtilities.MatchesAt(code, dotIndex, "." + Name + "<", false, true))
                return false;
        }
        if (RequiresHelper)
            HelperTracker.MarkRequired();
        if (ReplacementIsInstance)
        {
            // An instance replacement keeps the receiver and only renames the member, adding the
            // marker that RemoveNameManglePostfix later strips.
            string newName = ReplacementName + "ConverterNameManglePostfix";
            if (IsMethod)
            {
                if (HasReplacementArguments)
                    ReplaceArguments(ref code, openIndex, instance);
                else
                    RemoveArguments(ref code, openIndex);
            }
            else
            {
                if (HasReplacementArguments)
                {
                    // For a field with replacement arguments, the template is inserted right after
                    // the name, so obj.len becomes obj plus the new name followed by the template
                    // in parentheses.
                    int insertIndex = dotIndex + ".".Length + Name.Length;
                    if (insertIndex == code.Length)
                        code += "(" + ReplacementArguments + ")";
                    else
                        code = code.Insert(insertIndex, "(" + ReplacementArguments + ")");
                }
            }
            code = StringEditing.ReplaceRange(code, dotIndex + 1, Name.Length, newName);
        }
        else
        {
            if (IsMethod)
            {
                if (HasReplacementArguments)
                    ReplaceArguments(ref code, openIndex, instance);
                else
                    RemoveArguments(ref code, openIndex);
                // Everything from instanceStart up to the opening parenthesis is replaced by the
                // class-qualified name, including the receiver and any type arguments. The
                // receiver survives only through the instance placeholder. Example: list.size()
                // with ReplacementClass Util, ReplacementName count and template instance becomes
                // Util.countConverterNameManglePostfix(list) on non-C++ targets.
                string replacement = ReplacementClass + staticSeparator + ReplacementName + "ConverterNameManglePostfix";
                code = StringEditing.ReplaceRange(code, instanceStart, openIndex - instanceStart, replacement);
            }
            else
            {
                string replacement = ReplacementClass + staticSeparator + ReplacementName + "ConverterNameManglePostfix";
                int memberEnd = dotIndex + ".".Length + Name.Length;
                if (HasReplacementArguments)
                {
                    if (memberEnd == code.Length)
                        code += "(" + ReplacementArguments + ")";
                    else
                        code = code.Insert(memberEnd, "(" + ReplacementArguments + ")");
                }
                // Replaces instance.Name, leaving any inserted template after it.
                code = StringEditing.ReplaceRange(code, instanceStart, memberEnd - instanceStart, replacement);
            }
            // dotIndex now points at the separator following the class name, so callers keep a
            // valid position in the rewritten text.
            dotIndex = instanceStart + ReplacementClass.Length;
        }
        return true;
    }
    /// <summary>
    /// Deletes the whole parenthesized list, including both parentheses; if no closing parenthesis
    /// is found, the code is left alone.
    /// </summary>
    private void RemoveArguments(ref string code, int openIndex)
    {
        int closeIndex = BracketUtilities.FindClosingParenthesis(code, openIndex);
        if (closeIndex > -1)
            code = code.Remove(openIndex, 1 + closeIndex - openIndex);
    }
    /// <summary>
    /// Swaps the parenthesized list for one rebuilt from the template, with instance substituted
    /// for the placeholder word.
    /// </summary>
    private void ReplaceArguments(ref string code, int openIndex, string instance)
    {
        int closeIndex = BracketUtilities.FindClosingParenthesis(code, openIndex);
        if (closeIndex > -1)
        {
            string newArguments = BuildArguments(code, openIndex, instance);
            code = StringEditing.ReplaceRange(code, openIndex, 1 + closeIndex - openIndex, newArguments);
        }
    }
    /// <summary>
    /// Builds a new argument list from ReplacementArguments. With openIndex -1 the template is
    /// returned raw, without parentheses; otherwise an empty template yields (). Each item An, with
    /// the letter in either case, becomes the nth original argument (one-based), instance becomes
    /// the instance text, and anything else is copied. Example: template A2, 0, instance with
    /// original (x, y) and instance obj gives (y, 0, obj). An An beyond the original count adds
    /// nothing, leaving an empty slot between the commas.
    /// </summary>
    private string BuildArguments(string code, int openIndex, string instance)
    {
        if (openIndex == -1)
            return ReplacementArguments;
        string result = "(";
        if (ReplacementArguments.Length > 0)
        {
            string arguments = BracketUtilities.GetParenthesizedText(code, openIndex);
            List<string> originalArguments;
            if (arguments.Length > 0)
                originalArguments = StringUtilities.SplitTopLevel(arguments, ',', false);
            else
                originalArguments = null;
            List<string> templateArguments = StringUtilities.SplitTopLevel(ReplacementArguments, ',', false);
            for (int index = 0; index < templateArguments.Count; index++)
            {
                if (index > 0)
                    result += ", ";
                templateArguments[index] = templateArguments[index].Trim();
                if (templateArguments[index].ToUpper().StartsWith('A') && NumberUtilities.IsInteger(templateArguments[index].Substring(1)))
                {
                    int argumentIndex = NumberUtilities.ToInteger(templateArguments[index].Substring(1)) - 1;
                    if (originalArguments != null && argumentIndex >= 0 && argumentIndex < originalArguments.Count)
                        result += originalArguments[argumentIndex].Trim();
                }
                else if (templateArguments[index] == "instance")
                    result += instance;
                else
                    result += templateArguments[index];
            }
        }
        return (result + ")");
    }
}
