/*
 * Decides how to rewrite argument lists in converted source lines for one method. A method
 * descriptor is built from the method name and line range, and a list of variables is held. Each
 * Process method first runs the same MemberReferenceMatcher check, with a fixed keyword, a name,
 * or a name found in the line. On a match, the resulting type goes to UpdateParameters. That
 * method finds the call's bracketed arguments, converts them through ConversionStepStatics, and
 * replaces them in the line only when the conversion reports a change.
 */
using System.Collections.Generic;

internal sealed class ParameterInferenceContext
{
    private readonly string _targetName;
    /// <summary>
    /// Starts false and can only be switched on by EnableInference; every matcher call passes its
    /// current value, so calls made before enabling see inference off.
    /// </summary>
    private bool _inferenceEnabled;
    public IReadOnlyList<VariableInfo> Variables { get; }
    public bool IsStatic { get; }
    public _g408 Method { get; }

    public ParameterInferenceContext(string methodName, string targetName, bool isStatic, int startLine, int endLine, IReadOnlyList<VariableInfo> variables)
    {
        Variables = variables;
        // The name and line range come from the caller, while the six boolean flags passed to
        // _g408 are fixed for every context.
        Method = new _g408(methodName, false, true, false, startLine, endLine, false, false, false);
        IsStatic = isStatic;
        _targetName = targetName;
    }
    public void EnableInference()
    {
        _inferenceEnabled = true;
    }
    /// <summary>
    /// Returns true when the matcher accepts the line at startIndex for the _g588 keyword, even if
    /// no argument text ends up changed.
    /// </summary>
    public bool ProcessPrimaryKeyword(ref string line, int startIndex, bool isStatement)
    {
        string type;
        if (MemberReferenceMatcher._g1152(line, CSharpConstants._g588, startIndex, out type, out _, out _, isStatement, Method, Variables, _inferenceEnabled, false))
        {
            return UpdateParameters(ref line, CSharpConstants._g588, type, startIndex);
        }
        return false;
    }
    /// <summary>
    /// Acts only when name equals the target name given to the constructor; any other name returns
    /// false without running the matcher.
    /// </summary>
    public bool ProcessSecondaryKeyword(ref string line, string name, bool isStatement, int startIndex)
    {
        if (_targetName == name)
        {
            string type;
            if (MemberReferenceMatcher._g1152(line, CSharpConstants._g545, startIndex, out type, out _, out _, isStatement, Method, Variables, _inferenceEnabled, false))
            {
                return UpdateParameters(ref line, CSharpConstants._g545, type, startIndex);
            }
        }
        return false;
    }
    public bool ProcessNamedCall(ref string line, string name, int startIndex, bool isStatement)
    {
        // The search for name starts at startIndex, and matching and rewriting then use the found
        // position instead of startIndex.
        int returnNameStart = StringExtensions._g1502(line, name, startIndex);
        string type;
        if (MemberReferenceMatcher._g1152(line, name, returnNameStart, out type, out _, out _, isStatement, Method, Variables, _inferenceEnabled, false))
        {
            return UpdateParameters(ref line, name, type, returnNameStart);
        }
        return false;
    }
    /// <summary>
    /// Returns false only when no command location is found; a null variable list, a failed name
    /// check or an unchanged argument list all still return true.
    /// </summary>
    private bool UpdateParameters(ref string line, string name, string type, int startIndex)
    {
        if (Variables != null)
        {
            if (startIndex < line.Length && StringHelper._g1539(line, startIndex, name, false, true))
            {
                // indentString is captured here and passed on to the argument conversion.
                int commandLocation = _g1688._g1730(line, startIndex, name, out string indentString);
                if (commandLocation == -1)
                {
                    return false;
                }
                string parameters = PatternMatchingHelperMethods._g109(line, commandLocation);
                if (parameters.Length > 0)
                {
                    // The line is left untouched unless the conversion reports a change through
                    // anyInfChanges.
                    string result = ConversionStepStatics.ConvertArguments(parameters, Method, Variables, type, indentString, out bool anyInfChanges);
                    if (anyInfChanges)
                    {
                        int parameterEnd = PatternMatchingHelperMethods.FindClosingBracket(line, commandLocation);
                        if (parameterEnd > -1)
                        {
                            // The span runs from one past commandLocation to one before
                            // parameterEnd; for example, commandLocation 10 and parameterEnd 20
                            // give start 11 and length 9, which leaves both bracket positions out.
                            line = StringExtensions.Copyright_LorriVik_g1496(line, commandLocation + 1, parameterEnd - commandLocation - 1, result);
                        }
                    }
                }
            }
        }
        return true;
    }
}
