/*
 * Rewrites static-style method invocations in converted Java source into target calls, and answers
 * type questions the conversion asks: delegate-like types, iterators, I/O classes, boxed
 * primitives and imports. A static list of invocation mappings is built when the class is first
 * used and rebuilt by ResetReplacements. ConvertMethodInvocations runs every mapping over the code
 * in list order, then, for desktop conversions, replaces four spellings of a
 * Timestamp-from-Calendar construction with System.DateTime.Now. CountParameterLength is a
 * separate scanner that reads a length-comparison suffix after an opening parenthesis and may
 * shorten the code it is given.
 */
using System.Collections.Generic;

public static class JavaMethodsAndProperties
{
    /// <summary>
    /// One rule that pairs a source method name and parameter count with a target invocation built
    /// from the mapping's return type name. Constructing an instance can also append an extra
    /// mapping to the shared static list.
    /// </summary>
    private sealed class StaticMethodInvocationMapping
    {
        private readonly string ClassName;
        private readonly string TargetMethodName;
        private readonly MethodInvocation SourceInvocation;
        private readonly TargetCode TargetInvocation;

        public StaticMethodInvocationMapping(string sourceMethodName, string className, bool isPure, int paramCount, string returnType)
        {
            ClassName = className;
            // The target invocation is built from returnType, not from the source method name, so
            // TargetMethodName holds a type name such as "java.lang.String" or "int".
            TargetMethodName = returnType;

            // The same paramCount fills both count positions, so a mapping covers one arity only.
            // Overloads with other counts need their own entries, as AddReplacements gives
            // toString, substring and getInstance.
            SourceInvocation = new MethodInvocation(sourceMethodName, true, false, false, paramCount, paramCount, false, isPure, false);

            string packageName = ConversionData.GetPackageName(TargetMethodName);
            TargetInvocation = new TargetCode(TargetMethodName, packageName, "", "");

            // Entries with an empty class name, such as toString, never reach the constructor
            // lookup, and neither do entries created with isPure false.
            if (isPure && ClassName.Length > 0)
            {
                // Looks for a user class constructor matching this class name, parameter count and
                // method name.
                ConstructorInvocation userConstructor = ConstructorInvocation.FindUserClassConstructorInvocation(ClassName, SourceInvocation.ActualParameterCount, SourceInvocation.MethodName);

                if (userConstructor != null)
                {
                    int postfixParamCount;

                    // An empty parameter list counts as zero. Otherwise the list is split on
                    // commas, so "a, b" gives 2.
                    if (userConstructor.ActualParametersList.Length == 0)
                        postfixParamCount = 0;
                    else
                        postfixParamCount = JavaParser.ParameterListBreaker(userConstructor.ActualParametersList, ',', false).Count;

                    // The extra mapping uses the constructor's type name plus a fixed suffix. It
                    // is added inside this constructor, so it enters the list before the mapping
                    // that created it. The NoTypeParams branch passes isPure false, which stops
                    // any further lookup. The other branch passes true and may chain again.
                    if (userConstructor.NoTypeParams)
                        mappings.Add(new StaticMethodInvocationMapping(userConstructor.TypeName + "DorbevoNameManglePostfix", ClassName, false, postfixParamCount, TargetMethodName));
                    else
                        mappings.Add(new StaticMethodInvocationMapping(userConstructor.TypeName + "DorbevoNameManglePostfix", userConstructor.ClassName, true, postfixParamCount, TargetMethodName));
                }
            }
        }

        /// <summary>
        /// Scans javaCode for each reference to the source method name and rewrites the ones that
        /// IsMethodInvocation accepts as matching this mapping. javaCode is edited in place as it
        /// goes.
        /// </summary>
        public void ConvertInvocations(ref string javaCode, string parameterList, bool useVariableNames)
        {
            int index = -1;

            // Each search starts one character past the previous hit, so the same position is
            // never examined twice. After a replacement the search resumes from that old index in
            // the edited text.
            while ((index = JavaParser.IndexOfCodeReference(javaCode, SourceInvocation.MethodName, index + 1, true)) > -1)
            {
                // On cancellation the method returns at once, leaving any replacements already
                // made in javaCode.
                if (AppCore.Canceled)
                    return;

                string methodName;
                int returnFromIndex, newEndingIndex;
                string parameters;

                // On success the out indices mark the span of the invocation to be replaced.
                // methodName and parameters are not used here.
                if (JavaMethodInvocation.IsMethodInvocation(javaCode, SourceInvocation.MethodName, index, InvocationScope.Global, ClassName, 0, null, out methodName, out returnFromIndex, out newEndingIndex, out parameters, false, parameterList, SourceInvocation, useVariableNames, RunTimeType.UserCode, null, false, false, false, false))
                {
                    // Rewrites the matched span with the target invocation. The indices are passed
                    // by ref, so the replacement can adjust them.
                    TargetCode.ReplaceInvocation(TargetInvocation, ref javaCode, ref returnFromIndex, ref newEndingIndex);
                }
            }
        }
    }

    /// <summary>
    /// Shared by all mappings and filled during construction. Each constructor may append to it,
    /// and ConvertMethodInvocations walks it in insertion order.
    /// </summary>
    private static readonly List<StaticMethodInvocationMapping> mappings = new List<StaticMethodInvocationMapping>();

    /// <summary>
    /// Unqualified names of I/O, channel, socket and similar classes.
    /// DoesNotRequireExplicitCastToInterface looks names up here with the default case-sensitive
    /// comparison.
    /// </summary>
    private static readonly HashSet<string> ioClasses = new HashSet<string>()
            {"AbstractInterruptibleChannel", "AbstractSelectableChannel", "AbstractSelector",
            "AsynchronousFileChannel", "AsynchronousServerSocketChannel", "AsynchronousSocketChannel", "AudioInputStream",
            "BufferedInputStream", "BufferedOutputStream", "BufferedReader", "BufferedWriter",
            "ByteArrayInputStream", "ByteArrayOutputStream",
            "CharArrayReader", "CharArrayWriter", "CheckedInputStream", "CheckedOutputStream", "CipherInputStream", "CipherOutputStream",
            "DatagramChannel", "DatagramSocket",
            "DataInputStream", "DataOutputStream", "DeflaterInputStream", "DeflaterOutputStream", "DigestInputStream", "DigestOutputStream",
            "FileCacheImageInputStream", "FileCacheImageOutputStream", "FileChannel",
            "FileImageInputStream", "FileImageOutputStream", "FileInputStream", "FileOutputStream", "FileReader", "FileSystem", "FileWriter",
            "FilterInputStream", "FilterOutputStream", "FilterReader", "FilterWriter", "Formatter",
            "ForwardingJavaFileManager", "GZIPInputStream", "GZIPOutputStream",
            "ImageInputStreamImpl", "ImageOutputStreamImpl",
            "InflaterInputStream", "InflaterOutputStream", "InputStream", "InputStreamReader",
            "JarFile",
            "JarInputStream", "JarOutputStream", "LineNumberInputStream",
            "LineNumberReader", "LogStream", "MemoryCacheImageInputStream", "MemoryCacheImageOutputStream", "MLet",
            "MulticastSocket",
            "ObjectInputStream", "ObjectOutputStream", "OutputStream", "OutputStreamWriter", "SinkChannel", "SourceChannel",
            "PipedInputStream", "PipedOutputStream", "PipedReader", "PipedWriter", "PrintStream", "PrintWriter",
            "PrivateMLet", "ProgressMonitorInputStream", "PushbackInputStream",
            "PushbackReader", "RandomAccessFile", "Reader", "RMIConnectionImpl", "RMIConnectionImpl_Stub", "RMIConnector",
            "RMIIIOPServerImpl", "RMIJRMPServerImpl", "RMIServerImpl",
            "Scanner", "SelectableChannel", "Selector",
            "SequenceInputStream", "ServerSocket", "ServerSocketChannel", "Socket", "SocketChannel", "SSLServerSocket", "SSLSocket",
            "StringBufferInputStream", "StringReader", "StringWriter",
            "URLClassLoader", "Writer", "ZipFile", "ZipInputStream", "ZipOutputStream"};

    /// <summary>
    /// Fills the mapping list once, the first time the class is touched.
    /// </summary>
    static JavaMethodsAndProperties()
    {
        AddReplacements();
    }

    /// <summary>
    /// The list's contents depend on ConversionData.IsDesktopConversion and on the user
    /// constructors found when each mapping is built. Calling this after either changes rebuilds
    /// the list. Clearing first keeps entries from being duplicated.
    /// </summary>
    public static void ResetReplacements()
    {
        mappings.Clear();
        AddReplacements();
    }

    /// <summary>
    /// Adds the core mappings in a fixed order: String methods, then arity-specific toString, case
    /// and substring entries. Desktop conversions also get Class, Thread, BigDecimal/BigInteger,
    /// Calendar and System.Convert entries. Order matters because ConvertMethodInvocations applies
    /// the mappings in this sequence.
    /// </summary>
    private static void AddReplacements()
    {
        mappings.Add(new StaticMethodInvocationMapping("valueOf", "java.lang.String", true, 1, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("replace", "java.lang.String", false, 2, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("replaceAll", "java.lang.String", false, 2, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("replaceFirst", "java.lang.String", false, 2, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("trim", "java.lang.String", false, 0, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("strip", "java.lang.String", false, 0, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("stripLeading", "java.lang.String", false, 0, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("stripTrailing", "java.lang.String", false, 0, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("concat", "java.lang.String", false, 1, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("repeat", "java.lang.String", false, 1, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("toString", "", false, 0, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("toString", "", false, 1, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("toUpperCase", "", false, 0, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("toUpperCase", "", false, 1, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("toLowerCase", "", false, 0, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("toLowerCase", "", false, 1, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("substring", "", false, 1, "java.lang.String"));
        mappings.Add(new StaticMethodInvocationMapping("substring", "", false, 2, "java.lang.String"));

        // Mappings from here on exist only when the desktop flag is set at the time the list is
        // built.
        if (ConversionData.IsDesktopConversion)
        {
            const string classType = "java.lang.Class";
            mappings.Add(new StaticMethodInvocationMapping("getSuperclass", classType, false, 0, classType));
            mappings.Add(new StaticMethodInvocationMapping("getDeclaringclass", classType, false, 0, classType));
            mappings.Add(new StaticMethodInvocationMapping("getEnclosingclass", classType, false, 0, classType));
            mappings.Add(new StaticMethodInvocationMapping("getClass", "", false, 0, classType));

            mappings.Add(new StaticMethodInvocationMapping("currentThread", "java.lang.Thread", true, 0, "java.lang.Thread"));

            mappings.Add(new StaticMethodInvocationMapping("valueOf", "java.math.BigDecimal", true, 1, "java.math.BigDecimal"));
            mappings.Add(new StaticMethodInvocationMapping("valueOf", "java.math.BigInteger", true, 1, "java.math.BigInteger"));

            mappings.Add(new StaticMethodInvocationMapping("getTime", "java.util.Calendar", false, 0, "java.util.Date"));
            mappings.Add(new StaticMethodInvocationMapping("getInstance", "java.util.Calendar", true, 0, "java.util.Calendar"));
            mappings.Add(new StaticMethodInvocationMapping("getInstance", "java.util.Calendar", true, 1, "java.util.Calendar"));
            mappings.Add(new StaticMethodInvocationMapping("getInstance", "java.util.Calendar", true, 2, "java.util.Calendar"));

            // Each System.Convert method maps to the Java type name of its result. For example,
            // ToInt32 maps to "int" and ToBoolean to "boolean".
            mappings.Add(new StaticMethodInvocationMapping("ToString", "System.Convert", true, 1, "java.lang.String"));
            mappings.Add(new StaticMethodInvocationMapping("ToInt32", "System.Convert", true, 1, "int"));
            mappings.Add(new StaticMethodInvocationMapping("ToInt64", "System.Convert", true, 1, "long"));
            mappings.Add(new StaticMethodInvocationMapping("ToInt16", "System.Convert", true, 1, "short"));
            mappings.Add(new StaticMethodInvocationMapping("ToBoolean", "System.Convert", true, 1, "boolean"));
            mappings.Add(new StaticMethodInvocationMapping("ToDouble", "System.Convert", true, 1, "double"));
            mappings.Add(new StaticMethodInvocationMapping("ToSingle", "System.Convert", true, 1, "float"));
            mappings.Add(new StaticMethodInvocationMapping("ToChar", "System.Convert", true, 1, "char"));
        }
    }

    /// <summary>
    /// Applies every mapping to javaCode in list order, then does the desktop-only Timestamp
    /// rewrites. Each mapping sees the code as changed by the mappings before it.
    /// </summary>
    public static void ConvertMethodInvocations(ref string javaCode, bool useVariableNames)
    {
        // Fetched once and shared by all mappings in this pass.
        string parameterList = ConversionData.GetParameterList();

        foreach (StaticMethodInvocationMapping mapping in mappings)
        {
            mapping.ConvertInvocations(ref javaCode, parameterList, useVariableNames);
        }

        // All four Timestamp patterns contain '.', so code without a dot cannot match any of them,
        // and the four scans are skipped.
        if (ConversionData.IsDesktopConversion)
            if (javaCode.IndexOf('.') > -1)
            {
                // Each pattern is JavaDataTypes.CSharpName, a space, then one of the
                // Timestamp(...getTime().getTime()) forms, with Timestamp and Calendar each
                // written qualified or unqualified. Together they cover all four combinations.
                javaCode = JavaParser.ReplaceCodeReferences(javaCode, JavaDataTypes.CSharpName + " java.sql.Timestamp(Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
                javaCode = JavaParser.ReplaceCodeReferences(javaCode, JavaDataTypes.CSharpName + " java.sql.Timestamp(java.util.Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
                javaCode = JavaParser.ReplaceCodeReferences(javaCode, JavaDataTypes.CSharpName + " Timestamp(Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
                javaCode = JavaParser.ReplaceCodeReferences(javaCode, JavaDataTypes.CSharpName + " Timestamp(java.util.Calendar.getInstance().getTime().getTime())", "System.DateTime.Now", true, true);
            }
    }

    /// <summary>
    /// Accepts both the qualified and the unqualified names of Iterator and ListIterator, and
    /// nothing else.
    /// </summary>
    public static bool Is_Iterator(string type)
    {
        return type == "java.util.Iterator" || type == "Iterator" || type == "java.util.ListIterator" || type == "ListIterator";
    }

    /// <summary>
    /// Overload that only reports whether the type is delegate-like.
    /// </summary>
    public static bool IsDelegateJavaDataType(string javaDataType)
    {
        return IsDelegateJavaDataType(javaDataType, out _, out _, out _);
    }

    public static bool IsDelegateJavaDataType(string javaDataType, out string toMethodName)
    {
        return IsDelegateJavaDataType(javaDataType, out toMethodName, out _, out _);
    }

    /// <summary>
    /// Reports whether a type acts as a single-method delegate and, where known, gives its method
    /// name and return type. Checks run in this order: platform-specific names, then Runnable and
    /// Comparable, then user interfaces.
    /// </summary>
    public static bool IsDelegateJavaDataType(string javaDataType, out string toMethodName, out string toRetrunDataType, out string methodSignatureGenericTypes)
    {
        // All outputs start empty, so a true result for System.Action, System.Func or
        // std::function gives back empty strings.
        toMethodName = toRetrunDataType = methodSignatureGenericTypes = "";

        // In a C++ conversion, any type other than std::function still goes on to the shared
        // Runnable, Comparable and user-interface checks.
        if (ConversionData.IsCPlusPlusConversion)
        {
            if (javaDataType == "std::function")
                return true;
        }
        else if (ConversionData.IsDesktopConversion)
        {
            switch (javaDataType)
            {
                case "System.Predicate":
                    toMethodName = "test";
                    toRetrunDataType = "bool";
                    return true;
                case "System.Action":
                case "System.Func":
                    return true;
            }
        }

        // Runnable sets only the method name, so its return type stays empty. Comparable also
        // gives "int".
        switch (javaDataType)
        {
            case "java.lang.Runnable":
            case "Runnable":
                toMethodName = "run";
                return true;
            case "java.lang.Comparable":
            case "Comparable":
                toMethodName = "compareTo";
                toRetrunDataType = "int";
                return true;
        }

        // If the type names a user interface, that interface decides. When IsDelegate returns
        // false, the outputs hold whatever it assigned rather than the empty defaults.
        if (JavaParser.FindUserInterfaceContainingName(javaDataType) is UserInterface userInterface)
        {
            if (userInterface.IsDelegate(
                out toMethodName,
                out toRetrunDataType,
                out methodSignatureGenericTypes
            ))
                return true;
        }

        return false;
    }

    /// <summary>
    /// Reduces the type name with FileNameFromFullName before the lookup, because ioClasses holds
    /// only unqualified names.
    /// </summary>
    public static bool DoesNotRequireExplicitCastToInterface(string type)
    {
        return ioClasses.Contains(StringHelperMethodsAndPropertyReferences.FileNameFromFullName(type));
    }

    /// <summary>
    /// Only the unqualified wrapper names match, so "java.lang.Integer" gives false.
    /// </summary>
    public static bool IsStandardPrimitive(string type)
    {
        switch (type)
        {
            case "Integer":
            case "Boolean":
            case "Long":
            case "Byte":
            case "Short":
            case "Float":
            case "Double":
            case "Character":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Covers the same eight wrapper names as IsStandardPrimitive and returns "" for anything else.
    /// A non-empty result therefore means IsStandardPrimitive is true.
    /// </summary>
    public static string GetPrimitiveJavaType(string type)
    {
        switch (type)
        {
            case "Integer": return "int";
            case "Long": return "long";
            case "Short": return "short";
            case "Byte": return "byte";
            case "Boolean": return "boolean";
            case "Double": return "double";
            case "Float": return "float";
            case "Character": return "char";
            default: return "";
        }
    }

    /// <summary>
    /// Lists collection and functional interfaces in both qualified and unqualified forms. Any
    /// other name, including other qualifications, gives false.
    /// </summary>
    public static bool RequiresImportConversion(string importName)
    {
        switch (importName)
        {
            case "java.lang.Runnable":
            case "java.lang.Iterable":
            case "java.util.Iterator":
            case "Runnable":
            case "Iterable":
            case "Iterator":
            case "java.lang.Comparable":
            case "java.util.Comparator":
            case "java.util.Collection":
            case "Comparable":
            case "Comparator":
            case "Collection":
            case "java.lang.Cloneable":
            case "Cloneable":
            case "java.util.ListIterator":
            case "ListIterator":
            case "java.util.Enumeration":
            case "Enumeration":
            case "java.util.Map":
            case "Map":
            case "java.util.Queue":
            case "Queue":
            case "java.util.List":
            case "List":
            case "java.util.Set":
            case "Set":
            case "java.util.SortedMap":
            case "SortedMap":
            case "java.util.SortedSet":
            case "SortedSet":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Reads an encoded length-comparison suffix that starts just after the '(' at
    /// parenthesesIndex. It reports the fixed length, the multiplier digits, a negation flag, a
    /// leading-zero flag and the comparison character that ends the suffix. javaCode may be
    /// shortened before the scan.
    /// </summary>
    public static void CountParameterLength(ref string javaCode, int parenthesesIndex, int endingIndex, out int newEndingIndex,
        out bool negateLengthComparison, out int leftSideLength, out string fixedLengthUsed, out string multipliedVariable,
        out bool includesMinusOne, out char comparionOperator)
    {
        // If no terminating character is found, newEndingIndex stays -1 and comparionOperator
        // stays '\0'.
        newEndingIndex = -1;
        negateLengthComparison = false;
        // leftSideLength stays equal to endingIndex unless a digits-and-'$' prefix supplies it.
        leftSideLength = endingIndex;
        fixedLengthUsed = "";
        multipliedVariable = "";
        includesMinusOne = false;
        comparionOperator = '\0';

        // Looks for a prefix of digits followed by '$'. For "(12$..." leftSideLength becomes 12.
        // Any other first non-digit leaves the code untouched.
        for (int i = parenthesesIndex + 1; i < javaCode.Length; i++)
        {
            if (!char.IsDigit(javaCode[i]))
            {
                if (javaCode[i] != '$')
                    break;
                leftSideLength = StringHelperMethodsAndPropertyReferences.ConvertToInt(javaCode.Substring(parenthesesIndex + 1, i - parenthesesIndex - 1));
                // Removes the digits and the '$' (three characters for "12$"). Any caller index
                // past parenthesesIndex shifts by that count, and newEndingIndex refers to the
                // shortened text.
                javaCode = javaCode.Remove(parenthesesIndex + 1, i - parenthesesIndex);
                break;
            }
        }

        // Three phases: the fixed-length part up to '.', then the multiplier digits, then the
        // search for the operator.
        bool nextCharIsFirstInFixedLength = true, endOfFixedLength = false, endOfMultipliedVariable = false;

        // Example: "-12.3L>" sets the negation flag, gives fixedLengthUsed "12" and
        // multipliedVariable "3", skips 'L', and stops at '>' with that character as the operator.
        for (int i = parenthesesIndex + 1; i < javaCode.Length; i++)
        {
            if (nextCharIsFirstInFixedLength)
            {
                // A '-' anywhere in the first phase sets the negation flag and is not added to the
                // digits.
                if (javaCode[i] == '-')
                {
                    negateLengthComparison = true;
                    continue;
                }
                // A '0' right after the parenthesis sets includesMinusOne and is left out of
                // fixedLengthUsed. A later '0' counts as an ordinary digit.
                if (i == parenthesesIndex + 1 && javaCode[i] == '0')
                {
                    includesMinusOne = true;
                    continue;
                }
                if (javaCode[i] == '.')
                {
                    nextCharIsFirstInFixedLength = false;
                    endOfFixedLength = true;
                    continue;
                }
                if (char.IsDigit(javaCode[i]))
                {
                    fixedLengthUsed += javaCode[i];
                    continue;
                }
                // There is no continue here, so the same character is checked below as a possible
                // operator. A suffix without '.' has no multiplier.
                nextCharIsFirstInFixedLength = false;
                endOfMultipliedVariable = true;
            }
            if (endOfFixedLength)
            {
                if (char.IsDigit(javaCode[i]))
                    multipliedVariable += javaCode[i];
                else
                {
                    endOfFixedLength = false;
                    endOfMultipliedVariable = true;
                }
            }
            // 'l', 'L' and 'h' are skipped. The first other character after the numeric parts is
            // taken as the comparison operator, and its position becomes newEndingIndex.
            if (endOfMultipliedVariable && javaCode[i] != 'l' && javaCode[i] != 'L' && javaCode[i] != 'h')
            {
                newEndingIndex = i;
                comparionOperator = javaCode[i];
                return;
            }
        }
    }
}
