/*
 * Infers the data type of expression text and maps type spellings of Java, C#, Visual Basic, C++
 * and Python to the UnderlyingType enumeration and back. The static constructor fills the spelling
 * maps and the lists of well-known member names once, choosing entries from the LanguageOptions
 * flags in force at that time. TryGetDataType is the hub: it trims and unwraps an expression,
 * checks three caches, then runs a fixed chain of recognisers, several of which call
 * TryGetDataType again on operands, ternary branches and initializer elements. The public
 * predicates wrap that call and test the resulting name through GetUnderlyingType, while
 * IsSameType and FindByTypeName compare names by exact text, then package, imports and using
 * namespaces of the current file.
 */
using System;
using System.Collections.Generic;

namespace JavaToCSharpLogic;

///<summary>
///Data type information and type inference for expressions.
///</summary>
internal static partial class DataTypeHelperClass
{
    /// <summary>
    /// Set once in the static constructor to true when C# or Visual Basic is the source or the
    /// target. It decides whether .NET member names are registered and whether the Math, Convert
    /// and Parse forms are recognised.
    /// </summary>
    private static readonly bool s_isDotNetLanguage;

    /// <summary>
    /// Maps from one spelling of a type to its UnderlyingType, one map per language and direction.
    /// Each starts empty and receives entries only when its LanguageOptions flag is set at static
    /// construction.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_cPlusTypes;
    /// <summary>
    /// Filled only for a Python source, and only when that flag wins over the C++ source flag in
    /// the constructor.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_pythonTypes;
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_cSharpSourceTypes;
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_cSharpTargetTypes;
    /// <summary>
    /// For Java, C# and Visual Basic the source map is filled when that language is the source,
    /// otherwise the target map when it is the target, so at most one map of each pair holds
    /// entries.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_javaSourceTypes;
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_javaTargetTypes;
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_visualBasicSourceTypes;
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_visualBasicTargetTypes;

    /// <summary>
    /// Read-only list of Visual Basic constant names, filled in the static constructor whatever the
    /// language options are.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<string> ConstantCharacters { get; }
    /// <summary>
    /// Property names whose value is taken as Int when an expression ends with a dot and the name;
    /// IsIntegerMethodOrProperty walks this list.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> s_integerProperties;
    /// <summary>
    /// Entries pairing a method name with its result type and whether a receiver is needed.
    /// IsIntegerMethodOrProperty returns the type of the first entry that matches, so list order
    /// decides between duplicates.
    /// </summary>
    private static readonly System.Collections.Generic.List<IntegerMethod> s_integerMethods;
    /// <summary>
    /// Property names typed as String by IsStringMethodOrProperty unless the text before the last
    /// dot is a class declared by the user.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> s_stringProperties;
    /// <summary>
    /// Names matched only in the form ".name()" with an empty argument list, while s_stringMethods
    /// is matched against calls that pass arguments.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> s_parameterlessStringMethods;
    private static readonly System.Collections.Generic.List<string> s_stringMethods;
    /// <summary>
    /// Property names for which IsBooleanMethodOrProperty answers Boolean, with the same user-class
    /// guard as the string properties.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> s_booleanProperties;
    /// <summary>
    /// Method names for which IsBooleanMethodOrProperty answers Boolean when the call's argument
    /// text is not empty.
    /// </summary>
    private static readonly System.Collections.Generic.List<string> s_booleanMethods;
    /// <summary>
    /// .NET Math methods whose result GetLiteralUnderlyingType takes from the type of the first
    /// argument, so Math.Max(a, b) has the type of a.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> s_mathMethodsPascalCase;
    /// <summary>
    /// Java-style lowercase Math methods handled the same way as the PascalCase set; Math.pow is
    /// checked separately and always gives Double.
    /// </summary>
    private static readonly System.Collections.Generic.HashSet<string> s_mathMethodsLowercase;
    private static readonly System.Collections.Generic.HashSet<string> s_doubleMathMethods;
    private static readonly System.Collections.Generic.HashSet<string> s_floatMathMethods;
    private static readonly System.Collections.Generic.HashSet<string> s_intMathMethods;
    private static readonly System.Collections.Generic.HashSet<string> s_shortMathMethods;
    /// <summary>
    /// Records the result of GetLiteralUnderlyingType per trimmed expression text, independent of
    /// language and direction. A stored None tells TryGetDataType that literal analysis already
    /// failed for that text, so it skips straight to the later recognisers.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_expressionTypeCache;
    /// <summary>
    /// Full results of TryGetDataType for target requests, keyed by the trimmed text. A null value
    /// marks text already known to have no type, and TryGetDataType answers false for it at once.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, CachedDataType> s_targetTypeCache;
    /// <summary>
    /// The same kind of cache for requests made with useSourceLanguage set.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<string, CachedDataType> s_sourceTypeCache;
    private static readonly System.Collections.Generic.Dictionary<string, UnderlyingType> s_systemTypes;
    /// <summary>
    /// Signs that TryGetOperatorExpressionType deletes when they directly follow another arithmetic
    /// operator.
    /// </summary>
    private static readonly char[] s_unaryOperators;

    /// <summary>
    /// A static constructor runs once, before the first use of the class, so every map and list
    /// reflects the LanguageOptions values at that moment; options changed later are not picked up
    /// by them.
    /// </summary>
    static DataTypeHelperClass()
    {
        // Computed before anything else because InitializeMemberNames reads it when deciding which
        // member names to register.
        s_isDotNetLanguage = LanguageOptions.CSharpSource || LanguageOptions.VisualBasicSource || LanguageOptions.CSharpTarget || LanguageOptions.VisualBasicTarget;

        // Every collection is created here before InitializeMemberNames runs further down, since
        // that local function adds to these lists.
        s_cPlusTypes = [];
        s_pythonTypes = [];
        s_cSharpSourceTypes = [];
        s_cSharpTargetTypes = [];
        s_javaSourceTypes = [];
        s_javaTargetTypes = [];
        s_visualBasicSourceTypes = [];
        s_visualBasicTargetTypes = [];
        s_integerProperties = [];
        s_integerMethods = [];
        s_stringProperties = [];
        s_parameterlessStringMethods = [];
        s_stringMethods = [];
        ConstantCharacters = ["vbTab", "vbVerticalTab", "vbFormFeed", "vbBack", "vbNullChar", "vbCr", "vbLf", "vbNewLine", "vbCrLf"];
        s_booleanProperties = [];
        s_booleanMethods = [];
        s_mathMethodsPascalCase = ["Abs", "Ceiling", "DivRem", "Floor", "Max", "Min", "Round", "Truncate"];

        s_mathMethodsLowercase = ["abs", "max", "min", "round"];

        s_doubleMathMethods = ["Abs", "Acos", "Asin", "Atan", "Atan2", "Cbrt", "Ceiling", "CopySign", "Cos", "Cosh", "Exp", "ExpM1", "Floor", "Log", "Log2", "Log10", "Pow", "ScaleB", "Sin", "Sinh", "Sqrt", "Tan", "Tanh"];

        s_floatMathMethods = ["Abs", "CopySign", "Floor", "Max", "Min", "Round", "Truncate"];
        s_intMathMethods = ["Abs", "CopySign", "Log2", "Max", "Min"];
        s_shortMathMethods = ["Log2", "Max", "Min"];
        s_expressionTypeCache = [];
        s_targetTypeCache = [];
        s_sourceTypeCache = [];

        s_systemTypes = new()
        {
            { "System.Int32", UnderlyingType.Int },
            { "System.Int64", UnderlyingType.Long },
            { "System.Int16", UnderlyingType.Short },
            { "System.Byte", UnderlyingType.Byte },
            { "System.SByte", UnderlyingType.SByte },
            { "System.Double", UnderlyingType.Double },
            { "System.Single", UnderlyingType.Float },
            { "System.Decimal", UnderlyingType.Decimal },
            { "System.Char", UnderlyingType.Char },
            { "System.String", UnderlyingType.String },
            { "System.Boolean", UnderlyingType.Boolean },
            { "System.DateTime", UnderlyingType.Date },
            { "System.Object", UnderlyingType.Object },
            { "System.UInt32", UnderlyingType.UnsignedInt },
            { "System.UInt64", UnderlyingType.UnsignedLong },
            { "System.UInt16", UnderlyingType.UnsignedShort },
            { "System.IntPtr", UnderlyingType.IntPtr },
            { "System.UIntPtr", UnderlyingType.UIntPtr }
        };

        s_unaryOperators = ['+', '-'];

        // Registers member names now that all lists exist and s_isDotNetLanguage is set; the
        // spelling maps built below do not depend on it.
        InitializeMemberNames();

        // Python and C++ are exclusive here: when both source flags are set only the Python map is
        // filled.
        if (LanguageOptions.PythonSource)
        {
            s_pythonTypes.Add("int", UnderlyingType.Int);
            s_pythonTypes.Add("long", UnderlyingType.Long);
            s_pythonTypes.Add("short", UnderlyingType.Short);
            s_pythonTypes.Add("str", UnderlyingType.String);
            s_pythonTypes.Add("String", UnderlyingType.String);
            s_pythonTypes.Add("char", UnderlyingType.Char);
            s_pythonTypes.Add("bool", UnderlyingType.Boolean);
            s_pythonTypes.Add("double", UnderlyingType.Double);
            s_pythonTypes.Add("float", UnderlyingType.Float);
            s_pythonTypes.Add("byte", UnderlyingType.Byte);
            s_pythonTypes.Add("sbyte", UnderlyingType.SByte);
            s_pythonTypes.Add("uint", UnderlyingType.UnsignedInt);
            s_pythonTypes.Add("ulong", UnderlyingType.UnsignedLong);
            s_pythonTypes.Add("ushort", UnderlyingType.UnsignedShort);
            s_pythonTypes.Add("object", UnderlyingType.Object);
        }
        else if (LanguageOptions.CPlusSource)
        {
            // The C++ map accepts several spellings per type: long and DorbevoCoreTempLong both
            // give Long, char and wchar_t both give Char, and string, std.string and std.wstring
            // all give String.
            s_cPlusTypes.Add("int", UnderlyingType.Int);
            s_cPlusTypes.Add("long", UnderlyingType.Long);
            s_cPlusTypes.Add("DorbevoCoreTempLong", UnderlyingType.Long);
            s_cPlusTypes.Add("short", UnderlyingType.Short);
            s_cPlusTypes.Add("char", UnderlyingType.Char);
            s_cPlusTypes.Add("wchar_t", UnderlyingType.Char);
            s_cPlusTypes.Add("string", UnderlyingType.String);
            s_cPlusTypes.Add("std.string", UnderlyingType.String);
            s_cPlusTypes.Add("std.wstring", UnderlyingType.String);
            s_cPlusTypes.Add("bool", UnderlyingType.Boolean);
            s_cPlusTypes.Add("std.any", UnderlyingType.Object);
            s_cPlusTypes.Add("float", UnderlyingType.Float);
            s_cPlusTypes.Add("double", UnderlyingType.Double);
            s_cPlusTypes.Add("DorbevoCoreTempUnsignedChar", UnderlyingType.Byte);
            s_cPlusTypes.Add("DorbevoCoreTempSignedChar", UnderlyingType.SByte);
            s_cPlusTypes.Add("DorbevoCoreTempUnsignedInt", UnderlyingType.UnsignedInt);
            s_cPlusTypes.Add("DorbevoCoreTempUnsignedLong", UnderlyingType.UnsignedLong);
            s_cPlusTypes.Add("DorbevoCoreTempUnsignedShort", UnderlyingType.UnsignedShort);
	    }

        // These spelling lists are shared by the per-language blocks: the Java lists add boxed
        // class names and java.lang forms, the C# lists add System names, and the Visual Basic
        // lists add VB keywords plus lowercase forms such as int32 and datetime.
        var intTypes = new System.Collections.Generic.List<string> { "int", "Integer", "java.lang.Integer" };
        var int32Types = new System.Collections.Generic.List<string> { "int", "Int32", "System.Int32" };
        var int32TypesVB = new System.Collections.Generic.List<string> { "Integer", "Int32", "int32", "System.Int32" };
        var longTypes = new System.Collections.Generic.List<string> { "long", "Long", "java.lang.Long" };
        var int64Types = new System.Collections.Generic.List<string> { "long", "Int64", "System.Int64" };
        var int64TypesVB = new System.Collections.Generic.List<string> { "Long", "Int64", "int64", "System.Int64" };
        var shortTypes = new System.Collections.Generic.List<string> { "short", "Short", "java.lang.Short" };
        var int16Types = new System.Collections.Generic.List<string> { "short", "Int16", "System.Int16" };
        var int16TypesVB = new System.Collections.Generic.List<string> { "Short", "Int16", "int16", "System.Int16" };
        var charTypes = new System.Collections.Generic.List<string> { "char", "Character", "java.lang.Character" };
        var charTypesCSharpVB = new System.Collections.Generic.List<string> { "char", "Char", "System.Char" };
        var charTypesVB = new System.Collections.Generic.List<string> { "Char", "System.Char" };
        var bigDecimalTypes = new System.Collections.Generic.List<string> { "BigDecimal", "java.math.BigDecimal" };
        var decimalTypes = new System.Collections.Generic.List<string> { "decimal", "Decimal", "System.Decimal" };
        var decimalTypesVB = new System.Collections.Generic.List<string> { "Decimal", "System.Decimal" };
        var stringTypes = new System.Collections.Generic.List<string> { "String", "java.lang.String" };
        var stringTypesCSharpVB = new System.Collections.Generic.List<string> { "string", "String", "System.String" };
        var stringTypesVB = new System.Collections.Generic.List<string> { "String", "System.String" };
        var booleanTypes = new System.Collections.Generic.List<string> { "boolean", "Boolean", "java.lang.Boolean" };
        var booleanTypesCSharpVB = new System.Collections.Generic.List<string> { "bool", "Boolean", "System.Boolean" };
        var booleanTypesVB = new System.Collections.Generic.List<string> { "Boolean", "System.Boolean" };
        var objectTypes = new System.Collections.Generic.List<string> { "Object", "java.lang.Object" };
        var objectTypesCSharpVB = new System.Collections.Generic.List<string> { "object", "Object", "System.Object" };
        var objectTypesVB = new System.Collections.Generic.List<string> { "Object", "System.Object" };
        var floatTypes = new System.Collections.Generic.List<string> { "float", "Float", "java.lang.Float" };
        var floatTypesCSharpVB = new System.Collections.Generic.List<string> { "float", "Single", "System.Single" };
        var floatTypesVB = new System.Collections.Generic.List<string> { "Single", "System.Single" };
        var doubleTypes = new System.Collections.Generic.List<string> { "double", "Double", "java.lang.Double" };
        var doubleTypesCSharpVB = new System.Collections.Generic.List<string> { "double", "Double", "System.Double" };
        var doubleTypesVB = new System.Collections.Generic.List<string> { "Double", "System.Double" };
        var byteTypes = new System.Collections.Generic.List<string> { "byte", "Byte", "java.lang.Byte" };
        var byteTypesCSharpVB = new System.Collections.Generic.List<string> { "byte", "Byte", "System.Byte" };
        var byteTypesVB = new System.Collections.Generic.List<string> { "Byte", "System.Byte" };
        // The sbyte and unsigned spellings for Java hold only the lowercase keyword and are added
        // only to the Java target map, never to the Java source map.
        IReadOnlyList<string> sbyteTypes = ["sbyte"];
        IReadOnlyList<string> sbyteTypesCSharp = ["sbyte", "SByte", "System.SByte"];
        IReadOnlyList<string> sbyteTypesVB = ["SByte", "System.SByte"];
        IReadOnlyList<string> uintTypes = ["uint"];
        var uintTypesCSharpVB = new System.Collections.Generic.List<string> { "uint", "UInt32", "System.UInt32" };
        var uintTypesVB = new System.Collections.Generic.List<string> { "UInteger", "UInt32", "uint32", "System.UInt32" };
        IReadOnlyList<string> ulongTypes = ["ulong"];
        var ulongTypesCSharpVB = new System.Collections.Generic.List<string> { "ulong", "UInt64", "System.UInt64" };
        var ulongTypesVB = new System.Collections.Generic.List<string> { "ULong", "UInt64", "uint64", "System.UInt64" };
        IReadOnlyList<string> ushortTypes = ["ushort"];
        var ushortTypesCSharpVB = new System.Collections.Generic.List<string> { "ushort", "UInt16", "System.UInt16" };
        var ushortTypesVB = new System.Collections.Generic.List<string> { "UShort", "UInt16", "uint16", "System.UInt16" };
        // Date and LocalDateTime, with their package-qualified forms, all map to the single Date
        // underlying type.
        var dateTypes = new System.Collections.Generic.List<string>
            { "Date", "java.util.Date", "LocalDateTime", "java.time.LocalDateTime" };
        var dateTimeTypes = new System.Collections.Generic.List<string> { "DateTime", "System.DateTime" };
        var dateTimeTypesVB = new System.Collections.Generic.List<string> { "Date", "DateTime", "datetime", "System.DateTime" };
        IReadOnlyList<string> intPtrTypes = ["IntPtr", "System.IntPtr", "nint"];
        IReadOnlyList<string> intPtrTypesVB = ["IntPtr", "intptr", "System.IntPtr"];
        IReadOnlyList<string> uintPtrTypes = ["UIntPtr", "System.UIntPtr", "nuint"];
        IReadOnlyList<string> uintPtrTypesVB = ["UIntPtr", "uintptr", "System.UIntPtr"];

        // TryAdd instead of Add means a spelling that appears in two lists for the same map keeps
        // its first mapping rather than throwing during static construction.
        if (LanguageOptions.JavaSource)
        {
            foreach (var item in intTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Int);
            foreach (var item in shortTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Short);
            foreach (var item in longTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Long);
            foreach (var item in charTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Char);
            // BigDecimal is mapped to Decimal, and GetTypeName spells Decimal back as
            // java.math.BigDecimal for Java.
            foreach (var item in bigDecimalTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Decimal);
            foreach (var item in stringTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.String);
            foreach (var item in booleanTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Boolean);
            foreach (var item in objectTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Object);
            foreach (var item in floatTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Float);
            foreach (var item in doubleTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Double);
            foreach (var item in byteTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Byte);
            foreach (var item in dateTypes) s_javaSourceTypes.TryAdd(item, UnderlyingType.Date);
        }
        else if (LanguageOptions.JavaTarget)
        {
            foreach (var item in intTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Int);
            foreach (var item in shortTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Short);
            foreach (var item in longTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Long);
            foreach (var item in charTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Char);
            foreach (var item in bigDecimalTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Decimal);
            foreach (var item in stringTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.String);
            foreach (var item in booleanTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Boolean);
            foreach (var item in objectTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Object);
            foreach (var item in floatTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Float);
            foreach (var item in doubleTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Double);
            foreach (var item in byteTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Byte);
            foreach (var item in sbyteTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.SByte);
            foreach (var item in uintTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.UnsignedInt);
            foreach (var item in ulongTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.UnsignedLong);
            foreach (var item in ushortTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.UnsignedShort);
            foreach (var item in dateTypes) s_javaTargetTypes.TryAdd(item, UnderlyingType.Date);
        }

        // The C# maps include nint and nuint through intPtrTypes, so those keywords resolve to
        // IntPtr and UIntPtr.
        if (LanguageOptions.CSharpSource)
        {
            foreach (var item in int32Types) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Int);
            foreach (var item in int64Types) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Long);
            foreach (var item in int16Types) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Short);
            foreach (var item in charTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Char);
            foreach (var item in decimalTypes) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Decimal);
            foreach (var item in stringTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.String);
            foreach (var item in booleanTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Boolean);
            foreach (var item in objectTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Object);
            foreach (var item in floatTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Float);
            foreach (var item in doubleTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Double);
            foreach (var item in byteTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Byte);
            foreach (var item in sbyteTypesCSharp) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.SByte);
            foreach (var item in uintTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.UnsignedInt);
            foreach (var item in ulongTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.UnsignedLong);
            foreach (var item in ushortTypesCSharpVB) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.UnsignedShort);
            foreach (var item in dateTimeTypes) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.Date);
            foreach (var item in intPtrTypes) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.IntPtr);
            foreach (var item in uintPtrTypes) s_cSharpSourceTypes.TryAdd(item, UnderlyingType.UIntPtr);
        }
        else if (LanguageOptions.CSharpTarget)
        {
            foreach (var item in int32Types) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Int);
            foreach (var item in int64Types) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Long);
            foreach (var item in int16Types) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Short);
            foreach (var item in charTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Char);
            foreach (var item in decimalTypes) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Decimal);
            foreach (var item in stringTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.String);
            foreach (var item in booleanTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Boolean);
            foreach (var item in objectTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Object);
            foreach (var item in floatTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Float);
            foreach (var item in doubleTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Double);
            foreach (var item in byteTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Byte);
            foreach (var item in sbyteTypesCSharp) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.SByte);
            foreach (var item in uintTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.UnsignedInt);
            foreach (var item in ulongTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.UnsignedLong);
            foreach (var item in ushortTypesCSharpVB) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.UnsignedShort);
            foreach (var item in dateTimeTypes) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.Date);
            foreach (var item in intPtrTypes) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.IntPtr);
            foreach (var item in uintPtrTypes) s_cSharpTargetTypes.TryAdd(item, UnderlyingType.UIntPtr);
        }

        // The Visual Basic maps use the VB keywords Integer, Long, Short and UInteger, so the
        // spelling Long means Long here just as the boxed Long does in the Java maps.
        if (LanguageOptions.VisualBasicSource)
        {
            foreach (var item in int32TypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Int);
            foreach (var item in int64TypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Long);
            foreach (var item in int16TypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Short);
            foreach (var item in charTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Char);
            foreach (var item in decimalTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Decimal);
            foreach (var item in stringTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.String);
            foreach (var item in booleanTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Boolean);
            foreach (var item in objectTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Object);
            foreach (var item in floatTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Float);
            foreach (var item in doubleTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Double);
            foreach (var item in byteTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Byte);
            foreach (var item in sbyteTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.SByte);
            foreach (var item in uintTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.UnsignedInt);
            foreach (var item in ulongTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.UnsignedLong);
            foreach (var item in ushortTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.UnsignedShort);
            foreach (var item in dateTimeTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.Date);
            foreach (var item in intPtrTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.IntPtr);
            foreach (var item in uintPtrTypesVB) s_visualBasicSourceTypes.TryAdd(item, UnderlyingType.UIntPtr);
        }
        else if (LanguageOptions.VisualBasicTarget)
        {
            foreach (var item in int32TypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Int);
            foreach (var item in int64TypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Long);
            foreach (var item in int16TypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Short);
            foreach (var item in charTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Char);
            foreach (var item in decimalTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Decimal);
            foreach (var item in stringTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.String);
            foreach (var item in booleanTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Boolean);
            foreach (var item in objectTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Object);
            foreach (var item in floatTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Float);
            foreach (var item in doubleTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Double);
            foreach (var item in byteTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Byte);
            foreach (var item in sbyteTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.SByte);
            foreach (var item in uintTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.UnsignedInt);
            foreach (var item in ulongTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.UnsignedLong);
            foreach (var item in ushortTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.UnsignedShort);
            foreach (var item in dateTimeTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.Date);
            foreach (var item in intPtrTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.IntPtr);
            foreach (var item in uintPtrTypesVB) s_visualBasicTargetTypes.TryAdd(item, UnderlyingType.UIntPtr);
        }

        return;

        // Fills the member-name lists. Each block has its own option guard, so one name can be
        // registered more than once, for example length and size when both PythonTarget and
        // JavaLibraryNames are set; lookups stop at the first hit.
        void InitializeMemberNames()
        {
            if (s_isDotNetLanguage)
            {
                s_stringProperties.Add("Name");
                s_stringProperties.Add("Text");
                s_booleanProperties.Add("Enabled");
                s_booleanProperties.Add("Visible");
                s_integerProperties.Add("Capacity");
                s_integerProperties.Add("Count");
                s_integerProperties.Add("Length");
                s_integerProperties.Add("Index");
                s_integerProperties.Add("Width");
                s_integerProperties.Add("Height");
            }

            if (LanguageOptions.PythonSource)
            {
                s_stringMethods.Add("str");
            }

            if (s_isDotNetLanguage)
            {
                s_stringMethods.Add("Substring");
                s_stringMethods.Add("Trim");
                s_stringMethods.Add("TrimEnd");
                s_stringMethods.Add("TrimStart");
                s_stringMethods.Add("ToString");
            }

            if (LanguageOptions.PythonSource)
            {
                // instanceRequired false lets IntegerMethod.Matches accept a bare call such as
                // len(x), where the text before the parenthesis is just len with no dot.
                s_integerMethods.Add(new IntegerMethod(name: "int", type: UnderlyingType.Int, instanceRequired: false));
                s_integerMethods.Add(new IntegerMethod(name: "len", type: UnderlyingType.Int, instanceRequired: false));
                // find and rfind need a receiver, so s.find(c) matches through ".find" while a
                // bare find(c) does not.
                s_integerMethods.Add(new IntegerMethod(name: "find", type: UnderlyingType.Int, instanceRequired: true));
                s_integerMethods.Add(new IntegerMethod(name: "rfind", type: UnderlyingType.Int, instanceRequired: true));
            }

            if (s_isDotNetLanguage)
            {
                // .NET conversion and search methods, all needing a receiver: ToInt16 gives Short,
                // ToUInt64 gives UnsignedLong, and IndexOf, LastIndexOf and Count give Int.
                s_integerMethods.Add(new("Count", UnderlyingType.Int, true));
                s_integerMethods.Add(new("ToInt16", UnderlyingType.Short, true));
                s_integerMethods.Add(new("ToInt32", UnderlyingType.Int, true));
                s_integerMethods.Add(new("ToInt64", UnderlyingType.Long, true));
                s_integerMethods.Add(new("ToUInt16", UnderlyingType.UnsignedShort, true));
                s_integerMethods.Add(new("ToUInt32", UnderlyingType.UnsignedInt, true));
                s_integerMethods.Add(new("ToUInt64", UnderlyingType.UnsignedLong, true));
                s_integerMethods.Add(new("IndexOf", UnderlyingType.Int, true));
                s_integerMethods.Add(new("IndexOfAny", UnderlyingType.Int, true));
                s_integerMethods.Add(new("LastIndexOf", UnderlyingType.Int, true));
                s_integerMethods.Add(new("LastIndexOfAny", UnderlyingType.Int, true));
            }

            if (LanguageOptions.VisualBasicSource)
            {
                // Visual Basic runtime functions are called without a receiver, hence
                // instanceRequired false.
                s_integerMethods.Add(new("Asc", UnderlyingType.Int, false));
                s_integerMethods.Add(new("AscW", UnderlyingType.Int, false));
                s_integerMethods.Add(new("Len", UnderlyingType.Int, false));
                s_integerMethods.Add(new("InStr", UnderlyingType.Int, false));
                s_integerMethods.Add(new("InStrRev", UnderlyingType.Int, false));
                s_integerMethods.Add(new("LBound", UnderlyingType.Int, false));
                s_integerMethods.Add(new("UBound", UnderlyingType.Int, false));
            }

            // Python string methods without arguments, matched by IsStringMethodOrProperty only in
            // the form ".name()".
            if (LanguageOptions.PythonSource)
            {
                s_parameterlessStringMethods.Add("casefold");
                s_parameterlessStringMethods.Add("lstrip");
                s_parameterlessStringMethods.Add("rstrip");
                s_parameterlessStringMethods.Add("strip");
                s_parameterlessStringMethods.Add("upper");
            }

            if (s_isDotNetLanguage)
            {
                s_parameterlessStringMethods.Add("Trim");
                s_parameterlessStringMethods.Add("TrimEnd");
                s_parameterlessStringMethods.Add("TrimStart");
                s_parameterlessStringMethods.Add("ToUpper");
                s_parameterlessStringMethods.Add("ToLower");
                s_parameterlessStringMethods.Add("ToString");
            }

            if (LanguageOptions.PythonSource)
            {
                s_booleanMethods.Add("endswith");
                s_booleanMethods.Add("isalpha");
                s_booleanMethods.Add("isalum");
                s_booleanMethods.Add("isdigit");
                s_booleanMethods.Add("islower");
                s_booleanMethods.Add("isspace");
                s_booleanMethods.Add("isupper");
                s_booleanMethods.Add("startswith");
            }

            // IsBooleanMethodOrProperty checks these names only for calls whose argument text is
            // not empty, such as s.StartsWith(x).
            if (s_isDotNetLanguage)
            {
                s_booleanMethods.Add("Contains");
                s_booleanMethods.Add("Equals");
                s_booleanMethods.Add("Exists");
                s_booleanMethods.Add("StartsWith");
                s_booleanMethods.Add("EndsWith");
                s_booleanMethods.Add("ToBoolean");
            }

            if (LanguageOptions.CPlusSource)
            {
                // The C++ conversion names contain a dot; with instanceRequired false, Matches
                // accepts the text std.stoi through its plain suffix test, because that text does
                // not end with ".std.stoi".
                s_integerMethods.Add(new("std.stoi", UnderlyingType.Int, false));
                s_integerMethods.Add(new("std.stoll", UnderlyingType.Long, false));
                s_integerMethods.Add(new("std.stoul", UnderlyingType.UnsignedInt, false));
                s_integerMethods.Add(new("std.stoull", UnderlyingType.UnsignedLong, false));
            }

            if (LanguageOptions.DateTimeHelperAvailable)
            {
                // Matched by its full qualified name and typed Long.
                s_integerMethods.Add(new("DateTimeHelperClass.CurrentUnixTimeMillis", UnderlyingType.Long, false));
            }

            // For Python and C++ targets, length and size are registered as instance methods
            // returning Int.
            if (LanguageOptions.PythonTarget || LanguageOptions.CPlusTarget)
            {
                s_integerMethods.Add(new("length", UnderlyingType.Int, true));
                s_integerMethods.Add(new("size", UnderlyingType.Int, true));
            }

            // Java spellings of the integer, string and Boolean members follow, with length also
            // added to the integer properties.
            if (LanguageOptions.JavaLibraryNames)
            {
                s_integerProperties.Add("length");
                s_integerMethods.Add(new("length", UnderlyingType.Int, true));
                s_integerMethods.Add(new("size", UnderlyingType.Int, true));
                s_integerMethods.Add(new("getLength", UnderlyingType.Int, true));
                // valueOf calls are stored with their class prefix and no receiver requirement, so
                // Integer.valueOf(s) matches by suffix and Long.valueOf(s) is typed Long.
                s_integerMethods.Add(new("Integer.valueOf", UnderlyingType.Int, false));
                s_integerMethods.Add(new("Short.valueOf", UnderlyingType.Short, false));
                s_integerMethods.Add(new("Long.valueOf", UnderlyingType.Long, false));
                // The parse names need a dot before them, so Integer.parseInt(s) matches through
                // ".parseInt", and the type follows the name: parseShort gives Short, parseLong
                // gives Long.
                s_integerMethods.Add(new("parseInt", UnderlyingType.Int, true));
                s_integerMethods.Add(new("parseShort", UnderlyingType.Short, true));
                s_integerMethods.Add(new("parseLong", UnderlyingType.Long, true));

                // The unsigned parse names are added only when Java is also the target.
                if (LanguageOptions.JavaTarget)
                {
                    s_integerMethods.Add(new("parseUInt", UnderlyingType.UnsignedInt, true));
                    s_integerMethods.Add(new("parseUShort", UnderlyingType.UnsignedShort, true));
                    s_integerMethods.Add(new("parseULong", UnderlyingType.UnsignedLong, true));
                }

                s_integerMethods.Add(new("indexOf", UnderlyingType.Int, true));
                s_integerMethods.Add(new("lastIndexOf", UnderlyingType.Int, true));
                // substring is in both string lists, so s.substring() and s.substring(1, 3) are
                // both typed as strings.
                s_parameterlessStringMethods.Add("trim");
                s_parameterlessStringMethods.Add("toLowerCase");
                s_parameterlessStringMethods.Add("toUpperCase");
                s_parameterlessStringMethods.Add("toString");
                s_parameterlessStringMethods.Add("substring");
                s_stringMethods.Add("substring");
                s_booleanMethods.Add("contains");
                s_booleanMethods.Add("equals");
                s_booleanMethods.Add("exists");
                s_booleanMethods.Add("startsWith");
                s_booleanMethods.Add("endsWith");
            }
        }
    }

    /// <summary>
    /// These expose the lists themselves through IReadOnlyList, so callers see the entries added by
    /// the static constructor but cannot add through these properties.
    /// </summary>
    public static System.Collections.Generic.IReadOnlyList<string> StringProperties => s_stringProperties;
    public static System.Collections.Generic.IReadOnlyList<string> ParameterlessStringMethods => s_parameterlessStringMethods;
    public static System.Collections.Generic.IReadOnlyList<string> StringMethods => s_stringMethods;

    ///<summary>
    ///Return true if the item is a single character value.
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsCharacter(string item)
    {
        // Asks TryGetDataType in the target direction; arrays receives the generic arguments and
        // indices the array dimensions, and both must be empty, so a char array is not a
        // character.
        if (TryGetDataType(item, out var type, out var arrays, out var indices,
                false, false)
            && GetUnderlyingType(type) == UnderlyingType.Char
            && arrays.Length == 0 && indices.Length == 0)
        {
            return true;
        }

        return false;
    }

    ///<summary>
    ///Does this expression evaluate to a character?
    ///</summary>
    ///<returns> True or false</returns>
    private static bool IsCharacterExpression(string item)
    {
        // A char literal is a Char outright.
        if (TextHelper.IsCharLiteral(item))
        {
            return true;
        }

        // Indexing into a string literal, a formatted string or a string helper call yields a
        // Char: for "abc"[1] the opening bracket is at 5 and the text before it is the literal. A
        // result of 0 or -1 from FindOpeningBracket leaves nothing before the bracket and is
        // skipped.
        if (item.EndsWith(']'))
        {
            var bracketIndex = item.Length - 1;
            bracketIndex = BracketHelper.FindOpeningBracket(item, bracketIndex);
            if (bracketIndex > 0)
            {
                if (IsStringLiteralOrCall(item[..bracketIndex].TrimEnd()))
                    return true;
            }
        }

        // A dotted call ending in ')' is checked for Java charAt and for the .NET character case
        // conversions.
        if (item.IndexOf('.') > -1 && item.EndsWith(')'))
        {
            var parenIndex = BracketHelper.FindOpeningBracket(item, item.Length - 1);
            if (parenIndex > -1)
            {
                // For s.charAt(0) the final '(' is at 8, so the word ".charAt" must end at 7,
                // directly before it.
                if (TextHelper.IsWordEndingAt(item, parenIndex - 1, ".charAt", true, true))
                    return true;
            }

            // Only on .NET: Char.ToUpper, char.ToLower and the other listed forms are Char when
            // their first '(' closes at the very end.
            if (s_isDotNetLanguage && item.IndexOf('(') > -1)
            {
                bool isToUpperOrLower = false;
                if (OrdinalString.StartsWith(item, "System.Char.ToUpper(") || OrdinalString.StartsWith(item, "System.Char.ToLower("))
                    isToUpperOrLower = true;
                else if (OrdinalString.StartsWith(item, "char.ToUpper(") || OrdinalString.StartsWith(item, "char.ToLower("))
                    isToUpperOrLower = true;
                else if (OrdinalString.StartsWith(item, "Char.ToUpper(") || OrdinalString.StartsWith(item, "Char.ToLower(") || OrdinalString.StartsWith(item, "Character.ToUpper(") || OrdinalString.StartsWith(item, "Character.ToLower("))
                    isToUpperOrLower = true;
                if (isToUpperOrLower)
                {
                    int index = item.IndexOf('(');
                    // "char.ToUpper(c).ToString()" is rejected here: its first '(' at 12 closes at
                    // 14, not at the last index, so the outer call decides the type.
                    if (BracketHelper.FindClosingBracket(item, index) == item.Length - 1)
                        return true;
                }
            }
        }

        return false;
    }

    ///<summary>
    ///Take out parens that enclose the whole item.
    ///</summary>
	///<param name="item">A string.</param>
    private static void RemoveEnclosingParens(ref string item)
    {
        // Repeats while ExpressionHelperClass.IsEnclosedInParens reports an outer pair, trimming
        // after each pass, so "(( a + b ))" becomes "( a + b )" and then "a + b"; text such as
        // "(a) + (b)" is left alone when that helper reports no enclosing pair.
        while (ExpressionHelperClass.IsEnclosedInParens(item))
        {
            item = item[1..^1].Trim();
        }
    }

    ///<summary>
    ///Does this expression mean the entire item is of a boolean type based on its operators?
    ///</summary>
    private static bool IsBooleanExpression(string item, bool skipLiterals)
    {
        // item[0] is read without a length check, so callers must pass non-empty text;
        // TryGetDataType does so after its empty checks. A leading '!' makes the whole item
        // Boolean, as in "!done".
        if (item[0] == '!')
        {
            return true;
        }

        // TextHelper.IsInequality is consulted before the operator scans.
        if (TextHelper.IsInequality(item))
        {
            return true;
        }

        // With skipLiterals true only the two checks above run.
        if (!skipLiterals)
        {
            var index = -1;
            // Each scan below follows one pattern: find the operator outside literals from one
            // past the previous hit. The condition > 0 ends the scan on no match and also on a
            // match at position 0, where there is no left operand.
            while ((index = TextHelper.IndexOfOutsideLiterals(item, "is", index + 1, true)) > 0)
            {
                // A hit on the last character is skipped and the scan moves on.
                if (index < item.Length - 1)
                {
                    var questionIndex = item.IndexOf('?', index + 1);
                    // A '?' after the operator that is not inside round brackets shows a ternary,
                    // so this hit is left for TryGetTernaryType: in "a == b ? x : y" the '?' at 7
                    // rejects the "==" at 2. With no '(' in the item, IsWithinBrackets is not
                    // consulted.
                    if (questionIndex <= -1 || item.IndexOf('(') > -1 && BracketHelper.IsWithinBrackets(item, questionIndex, ParenStyle.Round))
                    {
                        // The operator itself must sit outside round brackets, so in "f(a == b)"
                        // the comparison belongs to an argument and does not type the whole item.
                        if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, index, ParenStyle.Round))
                        {
                            return true;
                        }
                    }
                }
            }

            // instanceof follows the same three checks as is.
            index = -1;
            while ((index = TextHelper.IndexOfOutsideLiterals(item, "instanceof", index + 1, true)) > 0)
            {
                if (index < item.Length - 1)
                {
                    var questionIndex = item.IndexOf('?', index + 1);
                    if (questionIndex <= -1 || item.IndexOf('(') > -1 && BracketHelper.IsWithinBrackets(item, questionIndex, ParenStyle.Round))
                    {
                        if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, index, ParenStyle.Round))
                        {
                            return true;
                        }
                    }
                }
            }

            // The two-word form is scanned with the same three checks.
            index = -1;
            while ((index = TextHelper.IndexOfOutsideLiterals(item, "is not", index + 1, true)) > 0)
            {
                if (index < item.Length - 1)
                {
                    var questionIndex = item.IndexOf('?', index + 1);
                    if (questionIndex <= -1 || item.IndexOf('(') > -1 && BracketHelper.IsWithinBrackets(item, questionIndex, ParenStyle.Round))
                    {
                        if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, index, ParenStyle.Round))
                        {
                            return true;
                        }
                    }
                }
            }

            // Equality and inequality comparisons use the same three checks.
            index = -1;
            while ((index = TextHelper.IndexOfOutsideLiterals(item, "==", index + 1, true)) > 0)
            {
                if (index < item.Length - 1)
                {
                    var questionIndex = item.IndexOf('?', index + 1);
                    if (questionIndex <= -1 || item.IndexOf('(') > -1 && BracketHelper.IsWithinBrackets(item, questionIndex, ParenStyle.Round))
                    {
                        if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, index, ParenStyle.Round))
                        {
                            return true;
                        }
                    }
                }
            }

            index = -1;
            while ((index = TextHelper.IndexOfOutsideLiterals(item, "!=", index + 1, true)) > 0)
            {
                if (index < item.Length - 1)
                {
                    var questionIndex = item.IndexOf('?', index + 1);
                    if (questionIndex <= -1 || item.IndexOf('(') > -1 && BracketHelper.IsWithinBrackets(item, questionIndex, ParenStyle.Round))
                    {
                        if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, index, ParenStyle.Round))
                        {
                            return true;
                        }
                    }
                }
            }

            // A single '<' is a comparison. For "<<" the index steps over the second '<' so the
            // shift is not counted, and a '<' that FindClosingAngle pairs with a '>' is taken as a
            // generic argument list, as in "List<int>", and skipped.
            index = -1;
            while ((index = TextHelper.IndexOfOutsideLiterals(item, '<', index + 1)) > 0)
            {
                if (index < item.Length - 1)
                {
                    if (item[index + 1] == '<')
                        index++;
                    else
                    {
                        var questionIndex = item.IndexOf('?', index + 1);
                        if (questionIndex <= -1 || item.IndexOf('(') > -1 && BracketHelper.IsWithinBrackets(item, questionIndex, ParenStyle.Round))
                        {
                            if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, index, ParenStyle.Round))
                            {
                                if (BracketHelper.FindClosingAngle(item, index) == -1)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // For '>', a following '>' is stepped over as a shift, and a preceding '=' or '-'
            // marks the arrows => and ->; the > 0 loop condition keeps item[index - 1] in range. A
            // '>' paired by FindOpeningAngle closes a generic list and is skipped, while "a > b"
            // is Boolean.
            index = -1;
            while ((index = TextHelper.IndexOfOutsideLiterals(item, '>', index + 1)) > 0)
            {
                if (index < item.Length - 1)
                {
                    if (item[index + 1] == '>')
                        index++;
                    else if (item[index - 1] != '=' && item[index - 1] != '-')
                    {
                        var questionIndex = item.IndexOf('?', index + 1);
                        if (questionIndex <= -1 || item.IndexOf('(') > -1 && BracketHelper.IsWithinBrackets(item, questionIndex, ParenStyle.Round))
                        {
                            if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, index, ParenStyle.Round))
                            {
                                if (BracketHelper.FindOpeningAngle(item, index) == -1)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
            }
        }

        // No rule applied, so the caller tries its next recognisers.
        return false;
    }

    ///<summary>
    ///Is the item a call of a boolean method or a boolean property?
    ///</summary>
    private static bool IsBooleanMethodOrProperty(string item)
    {
        // Empty or undotted text is never a member access here, so a bare call such as Exists(x)
        // is not matched.
        if (item.Length == 0)
        {
            return false;
        }

        if (item.IndexOf('.') == -1)
        {
            return false;
        }

        // For a call, the argument text between the final parentheses must be non-empty, and the
        // text before the '(' must end with a dot plus a listed name: s.StartsWith("a") is
        // Boolean, x.Contains() is not.
        if (item.EndsWith(')'))
        {
            var lastParenIndex = BracketHelper.FindOpeningBracket(item, item.Length - 1);
            if (lastParenIndex > -1 && BracketHelper.SubstringBetween(item, lastParenIndex, item.Length - 1).Length > 0)
            {
                var beforeParen = item.AsSpan(0, lastParenIndex).TrimEnd();
                foreach (var method in s_booleanMethods)
                {
                    if (OrdinalString.EndsWith(beforeParen, "." + method))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            // For a property such as btn.Visible, the prefix before the last dot is tested with
            // ClassDeclaredByUser, and a user-declared class there leaves the item untyped.
            foreach (var property in s_booleanProperties)
            {
                if (OrdinalString.EndsWith(item, "." + property))
                {
                    int lastDotPos = item.LastIndexOf('.');
                    var containingLiteralToCheck = item[..lastDotPos];
                    if (!UserTypeHelperClass.Instance.ClassDeclaredByUser(containingLiteralToCheck))
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    ///<summary>
    ///Return true if the item is a string value.
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsString(string item)
    {
        // Same pattern as IsCharacter: only a plain String, with no generic arguments and no array
        // dimensions, counts.
        if (TryGetDataType(item, out var type, out var arrays, out var indices,
                false, false)
            && GetUnderlyingType(type) == UnderlyingType.String
            && arrays.Length == 0 && indices.Length == 0)
        {
            return true;
        }

        return false;
    }

    ///<summary>
    ///Is the item a string literal or a call that creates a string?
    ///</summary>
    private static bool IsStringLiteralOrCall(string item)
    {
        // Three forms count: a string literal, a formatted string as judged by StringFormatHelper,
        // and a call to the NewString method of the class named by
        // HelperClasses.StringHelperClassName.
        if (TextHelper.IsStringLiteral(item))
        {
            return true;
        }

        if (StringFormatHelper.IsFormattedString(item))
        {
            return true;
        }

        if (item.EndsWith(')') && OrdinalString.StartsWith(item, HelperClasses.StringHelperClassName) &&
            OrdinalString.StartsWith(item, HelperClasses.StringHelperClassName + ".NewString("))
        {
            return true;
        }

        return false;
    }

    ///<summary>
    ///Is the item a call of a string method or a string property?
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsStringMethodOrProperty(string item)
    {
        // Empty or undotted text never matches, so a bare ToString() is not a string member here.
        if (item.Length == 0)
        {
            return false;
        }

        if (item.IndexOf('.') == -1)
        {
            return false;
        }

        if (item.EndsWith(')'))
        {
            // An empty argument list is checked against the parameterless names first:
            // "name.Trim()" ends with ".Trim()".
            if (OrdinalString.EndsWith(item, "()"))
            {
                foreach (var method in s_parameterlessStringMethods)
                {
                    if (OrdinalString.EndsWith(item, "." + method + "()"))
                    {
                        return true;
                    }
                }
            }

            // A call with arguments is String when the text before the '(' is exactly
            // string.Format or String.format, or ends with a dot plus a name from s_stringMethods,
            // as in s.Substring(1, 2).
            var parenIndex = BracketHelper.FindOpeningBracket(item, item.Length - 1);
            if (parenIndex > -1 && BracketHelper.SubstringBetween(item, parenIndex, item.Length - 1).Length > 0)
            {
                var beforeParen = item.AsSpan(0, parenIndex).TrimEnd();
                if (beforeParen.SequenceEqual("string.Format"))
                {
                    return true;
                }

                if (beforeParen.SequenceEqual("String.format"))
                {
                    return true;
                }

                foreach (var method in s_stringMethods)
                {
                    if (OrdinalString.EndsWith(beforeParen, "." + method))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            // Properties such as form.Text use the same user-class guard as the Boolean
            // properties.
            foreach (var method in s_stringProperties)
            {
                if (OrdinalString.EndsWith(item, "." + method))
                {
                    int lastDotIndex = item.LastIndexOf('.');
                    var nameSpace = item[..lastDotIndex];
                    if (!UserTypeHelperClass.Instance.ClassDeclaredByUser(nameSpace))
                    {
                        return true;
                    }
                }
            }

            // Environment.NewLine is recognised only on .NET and only in these two exact
            // spellings.
            if (s_isDotNetLanguage)
            {
                if (item == "Environment.NewLine" || item == "System.Environment.NewLine")
                {
                    return true;
                }
            }
        }

        return false;
    }

    ///<summary>
    ///Does this item represent an integral number?
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsIntegral(string item)
    {
        // On .NET a Nullable whose first generic argument is integral also counts through
        // IsIntegralOrNullableIntegralType; other languages need a plain integral name with no
        // generic arguments. Array dimensions must be empty in both cases.
        if (TryGetDataType(item, out var itemType, out var arrays, out var indices,
                false, false))
        {
            if (s_isDotNetLanguage)
            {
                if (IsIntegralOrNullableIntegralType(itemType, arrays) && indices.Length == 0)
                {
                    return true;
                }
            }
            else
            {
                if (IsIntegralDataType(itemType) && arrays.Length == 0 && indices.Length == 0)
                {
                    return true;
                }
            }
        }

        return false;
    }

    ///<summary>
    ///Is the item a shift expression or another integral expression?
    ///</summary>
    private static bool IsShiftExpression(string item, bool skipLiterals, ref UnderlyingType resultType, out UnderlyingType type)
    {
        // type is always written; resultType is written only while it is still None, so a value
        // the caller already set is kept.
        type = UnderlyingType.None;
        if (item.Length == 0)
        {
            return false;
        }

        // The operator scans run only when skipLiterals is false;
        // NumberHelperClass.IsIntegralExpression below runs either way.
        if (!skipLiterals)
        {
            if (item.IndexOf('>') > -1)
            {
                var shiftOperatorIndex = -1;
                // Unlike the scans in IsBooleanExpression this loop uses > -1, so a ">>" at
                // position 0 is also examined.
                while ((shiftOperatorIndex = TextHelper.IndexOfOutsideLiterals(item, ">>", shiftOperatorIndex + 1, true)) > -1)
                {
                    // The shift must sit outside round and square brackets and must not close an
                    // angle pair, so the ">>" ending "List<List<int>>" is skipped while "x >> 2"
                    // gives Int whatever the operand types.
                    if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, shiftOperatorIndex, ParenStyle.Round))
                    {
                        if (item.IndexOf('[') <= -1 || !BracketHelper.IsWithinBrackets(item, shiftOperatorIndex, ParenStyle.Square))
                        {
                            if (BracketHelper.FindOpeningAngle(item, shiftOperatorIndex) == -1)
                            {
                                type = UnderlyingType.Int;
                                if (resultType == UnderlyingType.None)
                                    resultType = type;
                                return true;
                            }
                        }
                    }
                }
            }

            // The "<<" scan mirrors the one above, with FindClosingAngle excluding the opening of
            // nested generic lists.
            if (item.IndexOf('<') > -1)
            {
                var shiftOperatorIndex = -1;
                while ((shiftOperatorIndex = TextHelper.IndexOfOutsideLiterals(item, "<<", shiftOperatorIndex + 1, true)) > -1)
                {
                    if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, shiftOperatorIndex, ParenStyle.Round))
                    {
                        if (item.IndexOf('[') <= -1 || !BracketHelper.IsWithinBrackets(item, shiftOperatorIndex, ParenStyle.Square))
                        {
                            if (BracketHelper.FindClosingAngle(item, shiftOperatorIndex) == -1)
                            {
                                type = UnderlyingType.Int;
                                if (resultType == UnderlyingType.None)
                                    resultType = type;
                                return true;
                            }
                        }
                    }
                }
            }
        }

        // Otherwise the integral type comes from NumberHelperClass.IsIntegralExpression, and
        // resultType takes it if still None.
        if (NumberHelperClass.IsIntegralExpression(item, out type))
        {
            if (resultType == UnderlyingType.None)
                resultType = type;
            return true;
        }

        return false;
    }

    private static void WidenIntegralType(UnderlyingType type, ref UnderlyingType current)
    {
        // Moves current up the ladder UnsignedLong, Long, UnsignedInt, Int, UnsignedShort, Short,
        // Byte, SByte only when type ranks higher, stopping at the level where current already
        // sits. Current Int with type Long becomes Long; current Long with type Int stays Long;
        // current Int with type UnsignedInt becomes UnsignedInt. A None current simply takes type.
        if (current == UnderlyingType.None)
        {
            current = type;
            return;
        }

        if (current != UnderlyingType.UnsignedLong)
        {
            if (type == UnderlyingType.UnsignedLong)
            {
                current = UnderlyingType.UnsignedLong;
                return;
            }

            if (current != UnderlyingType.Long)
            {
                if (type == UnderlyingType.Long)
                {
                    current = UnderlyingType.Long;
                    return;
                }

                if (current != UnderlyingType.UnsignedInt)
                {
                    if (type == UnderlyingType.UnsignedInt)
                    {
                        current = UnderlyingType.UnsignedInt;
                        return;
                    }

                    if (current != UnderlyingType.Int)
                    {
                        if (type == UnderlyingType.Int)
                        {
                            current = UnderlyingType.Int;
                            return;
                        }

                        if (current != UnderlyingType.UnsignedShort)
                        {
                            if (type == UnderlyingType.UnsignedShort)
                            {
                                current = UnderlyingType.UnsignedShort;
                                return;
                            }

                            if (current != UnderlyingType.Short)
                            {
                                if (type == UnderlyingType.Short)
                                {
                                    current = UnderlyingType.Short;
                                    return;
                                }

                                if (current != UnderlyingType.Byte)
                                {
                                    if (type == UnderlyingType.Byte)
                                    {
                                        current = UnderlyingType.Byte;
                                        return;
                                    }

                                    if (current != UnderlyingType.SByte)
                                    {
                                        if (type == UnderlyingType.SByte)
                                        {
                                            current = UnderlyingType.SByte;
                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    public static UnderlyingType GetWiderIntegralType(UnderlyingType left, UnderlyingType right)
    {
        // Returns the higher of the two on the same ladder as WidenIntegralType, testing both
        // sides at each rank, so argument order does not matter: (Byte, Short) gives Short and
        // (Int, UnsignedInt) gives UnsignedInt.
        if (left == UnderlyingType.UnsignedLong || right == UnderlyingType.UnsignedLong)
        {
	        return UnderlyingType.UnsignedLong;
        }
        if (left == UnderlyingType.Long || right == UnderlyingType.Long)
        {
		    return UnderlyingType.Long;
        }
        if (left == UnderlyingType.UnsignedInt || right == UnderlyingType.UnsignedInt)
        {
		    return UnderlyingType.UnsignedInt;
        }
        if (left == UnderlyingType.Int || right == UnderlyingType.Int)
        {
		    return UnderlyingType.Int;
        }
        if (left == UnderlyingType.UnsignedShort || right == UnderlyingType.UnsignedShort)
        {
		    return UnderlyingType.UnsignedShort;
        }
        if (left == UnderlyingType.Short || right == UnderlyingType.Short)
        {
		    return UnderlyingType.Short;
        }
        if (left == UnderlyingType.Byte || right == UnderlyingType.Byte)
        {
		    return UnderlyingType.Byte;
        }
        if (left == UnderlyingType.SByte || right == UnderlyingType.SByte)
        {
		    return UnderlyingType.SByte;
        }
        // When neither side is an integral type, for example (Double, None), the result is Short.
        return UnderlyingType.Short;
    }

    private static bool IsIntegerMethodOrProperty(string item, out UnderlyingType type)
    {
        // type is None whenever the result is false.
        type = UnderlyingType.None;
        if (item.Length == 0)
        {
            return false;
        }

        if (item.EndsWith(')'))
        {
            var parenIndex = BracketHelper.FindOpeningBracket(item, item.Length - 1);

            // A ')' without a matching '(' means the text is not a call.
            if (parenIndex == -1)
            {
                return false;
            }

            var before = item[..parenIndex];
            // Text before the '(' containing '<', '>', '=', "&&" or "||" is rejected, so a
            // comparison like "a.Count() > b.IndexOf(c)" and a generic call like x.Cast<int>() are
            // not typed from their last method name.
            if (!before.Contains('<') && !before.Contains('>') && !before.Contains('=') && TextHelper.IndexOfOutsideLiterals(before, "&&", 0, true) == -1 && TextHelper.IndexOfOutsideLiterals(before, "||", 0, true) == -1)
            {
                foreach (var method in s_integerMethods)
                {
                    // The first entry in s_integerMethods that matches gives the type, so ToInt64
                    // yields Long and Count yields Int.
                    if (method.Matches(before, out type))
                    {
                        return true;
                    }
                }
            }
        }
        else
        {
            // The same operator guard applies to properties.
            if (!item.Contains('<') && !item.Contains('>') && !item.Contains('=') && TextHelper.IndexOfOutsideLiterals(item, "&&", 0, true) == -1 && TextHelper.IndexOfOutsideLiterals(item, "||", 0, true) == -1)
            {
                foreach (var method in s_integerProperties)
                {
                    if (OrdinalString.EndsWith(item, "." + method))
                    {
                        // The dot and property name are cut off to leave the receiver, so
                        // "list.Count" leaves "list"; a user-declared class there leaves the item
                        // untyped. Every other matching property yields Int.
                        var asciiVarName = item[..^("." + method).Length];
                        if (!UserTypeHelperClass.Instance.ClassDeclaredByUser(asciiVarName))
                        {
                            type = UnderlyingType.Int;
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    ///<summary>
    ///Is the item an integer method call, an integer property or a ".Value" access?
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsIntegerMember(string item)
    {
        // Any text ending with ".Value" counts as well, without inspecting its type.
        if (IsIntegerMethodOrProperty(item, out _))
        {
            return true;
        }

        if (OrdinalString.EndsWith(item, ".Value"))
        {
            return true;
        }

        return false;
    }

    ///<summary>
    ///Does the type name represent an integral number?
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsIntegralDataType(string typeName)
    {
        // Generic and array type names are refused before the lookup, so "int[]" is not integral.
        if (typeName.EndsWith('>') || typeName.EndsWith(']'))
        {
            return false;
        }
        return IsIntegralDataType(GetUnderlyingType(typeName));
    }

    ///<summary>
    ///Does the type name represent an integral number?
    ///</summary>
    public static bool IsIntegralDataType(string typeName, out UnderlyingType type)
    {
        // Maps the name first and reports the mapped type only when it is integral; otherwise type
        // is None.
        UnderlyingType original = GetUnderlyingType(typeName);
        if (IsIntegralDataType(original))
        {
            type = original;
            return true;
        }

        type = UnderlyingType.None;
        return false;
    }

    ///<summary>
    ///Does the type represent an integral number?
    ///</summary>
    public static bool IsIntegralDataType(UnderlyingType type)
    {
        // The eight integral members; Char, IntPtr and UIntPtr are not included.
        if (type is UnderlyingType.Int or UnderlyingType.Long or UnderlyingType.Short or UnderlyingType.Byte or UnderlyingType.SByte or UnderlyingType.UnsignedInt
            or UnderlyingType.UnsignedLong or UnderlyingType.UnsignedShort)
        {
            return true;
        }
        return false;
    }

    ///<summary>
    ///Is the type promoted to int when used with a unary operator?
    ///</summary>
    private static bool IsPromotedToInt(UnderlyingType type) => type is UnderlyingType.Short or UnderlyingType.Byte or UnderlyingType.SByte or UnderlyingType.UnsignedShort;

    /// <summary>
    /// Short, Byte, SByte and UnsignedShort become Int under unary +, - and ~; TryGetDataType uses
    /// this to report "-s" as int when s is short.
    /// </summary>
    private static bool IsPromotedToInt(string typeName) => IsPromotedToInt(GetUnderlyingType(typeName));

    /// <summary>
    /// Fixed at false; GetLiteralUnderlyingType checks it before recognising IntPtr.Zero and
    /// UIntPtr.Zero.
    /// </summary>
    private static bool IsIntPtrSupported => false;

    ///<summary>
    ///Does the type name represent a number?
    ///</summary>
    public static bool IsNumericDataType(string typeName) => IsNumericDataType(GetUnderlyingType(typeName));

    public static bool IsNumericDataType(UnderlyingType type)
    {
	    // Numeric means the eight integral types plus Double, Float and Decimal; Char, Boolean,
	    // Date and the pointer-sized types are not numeric.
	    if (type is UnderlyingType.Int or UnderlyingType.Long or UnderlyingType.Short or UnderlyingType.Byte or UnderlyingType.SByte or UnderlyingType.Double or UnderlyingType.Float or UnderlyingType.Decimal or UnderlyingType.UnsignedInt or UnderlyingType.UnsignedLong or UnderlyingType.UnsignedShort)
            return true;
        return false;
    }

    ///<summary>
    ///Does the type name represent an unsigned integral number?
    ///</summary>
    public static bool IsUnsignedDataType(string typeName)
    {
        // Byte counts as unsigned and SByte does not; any name that does not map returns false.
        var underlyingType = GetUnderlyingType(typeName);
        if (underlyingType is UnderlyingType.Byte or UnderlyingType.UnsignedInt or UnderlyingType.UnsignedLong or UnderlyingType.UnsignedShort)
            return true;
        return false;
    }

    public static bool IsUnsignedDataType(UnderlyingType type)
    {
        if (type == UnderlyingType.Byte || type == UnderlyingType.UnsignedInt || type == UnderlyingType.UnsignedLong || type == UnderlyingType.UnsignedShort)
        {
            return true;
        }
        return false;
    }

    public static bool IsSignedDataType(UnderlyingType type)
    {
        // Only the signed integral types; Double, Float and Decimal are neither signed nor
        // unsigned for IsAssignable.
        if (type == UnderlyingType.Int || type == UnderlyingType.Long || type == UnderlyingType.Short || type == UnderlyingType.SByte)
            return true;
        return false;
    }

    ///<summary>
    ///Is the item a known primitive type name?
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsPrimitiveDataType(string typeName)
    {
        // True for any name the spelling maps know, so String, Object and Date count as primitive
        // here, while generic and array names never do.
        if (typeName.EndsWith('>') || typeName.EndsWith(']'))
        {
            return false;
        }
        return GetUnderlyingType(typeName) != UnderlyingType.None;
    }

    ///<summary>
    ///Is the type name a value type?
    ///</summary>
    ///<returns> True or false</returns>
    public static bool IsValueDataType(string typeName)
    {
        return IsValueDataType(GetUnderlyingType(typeName));
    }

    public static bool IsValueDataType(UnderlyingType type)
    {
        // Integral types plus Double, Float, Decimal, Char, Boolean, IntPtr, UIntPtr and Date are
        // value types; String, Object and None are not.
        if (IsIntegralDataType(type))
        {
            return true;
        }

        switch (type)
        {
            case UnderlyingType.Double:
            case UnderlyingType.Float:
            case UnderlyingType.Decimal:
            case UnderlyingType.Char:
            case UnderlyingType.Boolean:
            case UnderlyingType.IntPtr:
            case UnderlyingType.UIntPtr:
            case UnderlyingType.Date:
                return true;
            default:
                return false;
        }
    }

    ///<summary>
    ///Get the underlying type of a type name.
    ///</summary>
    ///<returns> UnderlyingType, UnderlyingType.None if the name is not known</returns>
    public static UnderlyingType GetUnderlyingType(string typeName)
    {
        // Looks up the exact spelling, first in the Java source map and then in the C# target map.
        // Keys compare case-sensitively with the default string comparer, so under a C# target
        // "System.Int32" gives Int while "int32" gives None.
        if (typeName.Length == 0)
        {
            return UnderlyingType.None;
        }

        // Generic and array spellings such as "List<int>" or "int[]" are never looked up.
        if (typeName.EndsWith('>') || typeName.EndsWith(']'))
        {
            return UnderlyingType.None;
        }

        if (s_javaSourceTypes.TryGetValue(typeName, out var itemType))
        {
            return itemType;
        }

        if (s_cSharpTargetTypes.TryGetValue(typeName, out itemType))
        {
            return itemType;
        }

        return UnderlyingType.None;
    }

    public static bool IsCSharpPrimitiveName(string typeName)
    {
        // A fixed list independent of the language options, covering the numeric, char and bool
        // keywords and their System names, but not string, object, decimal or the pointer-sized
        // types.
        switch (typeName)
        {
            case "int":
            case "Int32":
            case "System.Int32":
            case "Int64":
            case "System.Int64":
            case "long":
            case "short":
            case "Int16":
            case "System.Int16":
            case "byte":
            case "Byte":
            case "System.Byte":
            case "sbyte":
            case "SByte":
            case "System.SByte":
            case "double":
            case "Double":
            case "System.Double":
            case "float":
            case "Single":
            case "System.Single":
            case "char":
            case "Char":
            case "System.Char":
            case "bool":
            case "Boolean":
            case "System.Boolean":
            case "uint":
            case "UInt32":
            case "System.UInt32":
            case "ulong":
            case "UInt64":
            case "System.UInt64":
            case "UInt16":
            case "ushort":
            case "System.UInt16":
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Spells the type for the source language of the run.
    /// </summary>
    public static string GetSourceTypeName(UnderlyingType type) => GetTypeName(type, LanguageOptions.SourceLanguage);

    /// <summary>
    /// Spells the type for the target language of the run.
    /// </summary>
    public static string GetTargetTypeName(UnderlyingType type) => GetTypeName(type, LanguageOptions.TargetLanguage);

    private static string GetTypeName(UnderlyingType type, LanguageType language)
    {
	    // Chooses the spelling per language, with a C#-style keyword as the fallback for languages
	    // not named: Long is "long long" for C++, Decimal is "java.math.BigDecimal" for Java, and
	    // Date is "java.time.LocalDateTime" for Java, "System.DateTime" for C# and VB and
	    // "DateTime" otherwise. Unknown types, including None, give "".
	    switch (type)
		{
		    case UnderlyingType.Int:
		        if (language == LanguageType.VisualBasicCode)
		            return "Integer";
		        return "int";
		    case UnderlyingType.Long:
		        if (language == LanguageType.VisualBasicCode)
		            return "Long";
		        if (language == LanguageType.CPlusCode)
		            return "long long";
		        return "long";
		    case UnderlyingType.Short:
		        if (language == LanguageType.VisualBasicCode)
		            return "Short";
		        return "short";
		    case UnderlyingType.Byte:
		        if (language == LanguageType.VisualBasicCode)
		            return "Byte";
		        if (language == LanguageType.JavaCode)
		            return "byte";
		        if (language == LanguageType.CPlusCode)
		            return "unsigned char";
		        return "byte";
		    case UnderlyingType.SByte:
		        if (language == LanguageType.VisualBasicCode)
		            return "SByte";
		        if (language == LanguageType.JavaCode)
		            return "sbyte";
		        if (language == LanguageType.CPlusCode)
		            return "signed char";
		        return "sbyte";
		    case UnderlyingType.Double:
		        if (language == LanguageType.VisualBasicCode)
		            return "Double";
		        return "double";
		    case UnderlyingType.Float:
		        if (language == LanguageType.VisualBasicCode)
		            return "Single";
		        return "float";
		    case UnderlyingType.Decimal:
		        if (language == LanguageType.VisualBasicCode || language == LanguageType.CPlusCode)
		            return "Decimal";
		        if (language == LanguageType.JavaCode)
		            return "java.math.BigDecimal";
		        return "decimal";
		    case UnderlyingType.Char:
		        if (language == LanguageType.VisualBasicCode)
		            return "Char";
		        if (language == LanguageType.CPlusCode)
		            return "wchar_t";
		        return "char";
		    case UnderlyingType.String:
		        if (language == LanguageType.CSharpCode)
		            return "string";
		        if (language == LanguageType.CPlusCode)
		            return "std::wstring";
		        if (language == LanguageType.PythonCode)
		            return LanguageOptions.UsePythonStr ? "str" : "String";
		        if (language == LanguageType.FooCode)
		            return "string";
		        return "String";
		    case UnderlyingType.Boolean:
		        if (language == LanguageType.VisualBasicCode)
		            return "Boolean";
		        if (language == LanguageType.JavaCode)
		            return "boolean";
		        return "bool";
		    case UnderlyingType.Date:
		        if (language == LanguageType.JavaCode)
		            return "java.time.LocalDateTime";
		        if (language == LanguageType.CSharpCode)
		            return "System.DateTime";
		        if (language == LanguageType.VisualBasicCode)
		            return "System.DateTime";
		        return "DateTime";
		    case UnderlyingType.Object:
		        if (language == LanguageType.CSharpCode)
		            return "object";
		        if (language == LanguageType.PythonCode)
		            return "object";
		        return "Object";
		    case UnderlyingType.UnsignedInt:
		        if (language == LanguageType.VisualBasicCode)
		            return "UInteger";
		        if (language == LanguageType.JavaCode)
		            return "uint";
		        if (language == LanguageType.CPlusCode)
		            return "unsigned int";
		        return "uint";
		    case UnderlyingType.UnsignedLong:
		        if (language == LanguageType.VisualBasicCode)
		            return "ULong";
		        if (language == LanguageType.JavaCode)
		            return "ulong";
		        if (language == LanguageType.CPlusCode)
		            return "unsigned long long";
		        return "ulong";
		    case UnderlyingType.UnsignedShort:
		        if (language == LanguageType.VisualBasicCode)
		            return "UShort";
		        if (language == LanguageType.JavaCode)
		            return "ushort";
		        if (language == LanguageType.CPlusCode)
		            return "unsigned short";
		        return "ushort";
		    // The pointer-sized types use their System names in every language.
		    case UnderlyingType.IntPtr:
		        return "System.IntPtr";
		    case UnderlyingType.UIntPtr:
		        return "System.UIntPtr";
		    default:
		        return "";
		}
	}

    ///<summary>
    ///Determine whether a numeric literal is a double, an unsigned long, a long or an int.
    ///</summary>
    private static UnderlyingType GetNumericLiteralType(string item)
    {
        // The order of tests decides the result: floating-point literals and any text with a dot
        // are Double first; then the values read by the NumberHelperClass conversions pick among
        // Double, UnsignedLong, Long and Int.
        if (NumberHelperClass.IsFloatingPointLiteral(item))
        {
            return UnderlyingType.Double;
        }

        if (item.IndexOf('.') > -1)
        {
            return UnderlyingType.Double;
        }

        if (NumberHelperClass.ToDouble(item) > NumberHelperClass.ToUnsignedLong(item))
        {
            return UnderlyingType.Double;
        }

        // A value that reads as positive unsigned but as 0 through ToLong is UnsignedLong.
        if (NumberHelperClass.ToUnsignedLong(item) > 0 && NumberHelperClass.ToLong(item) == 0)
        {
            return UnderlyingType.UnsignedLong;
        }

        // A value that reads larger through ToLong than through ToInt is Long; anything else is
        // Int.
        if (NumberHelperClass.ToLong(item) > NumberHelperClass.ToInt(item))
        {
            return UnderlyingType.Long;
        }

        return UnderlyingType.Int;
    }

    public static string GetDataType(string item, bool explicitOnly = false)
    {
        // Returns only the main type name, dropping generic arguments and array dimensions, or ""
        // when no type is found; "new List<int>()" gives "List".
        if (TryGetDataType(item, out var mainType, out _, out _, explicitOnly, false))
        {
            return mainType;
        }
        return "";
    }

    ///<summary>
    ///Get the underlying type of the item when it is not an array.
    ///</summary>
    ///<returns> UnderlyingType, UnderlyingType.None if not a valid data type reference.</returns>
    public static UnderlyingType GetUnderlyingTypeWithoutArrays(string item)
    {
        if (item.Length == 0)
        {
            return UnderlyingType.None;
        }

        // Arrays give None, but generic arguments are not checked, so only the main name is
        // mapped.
        if (TryGetDataType(item, out var mainType, out _, out var indices, false, false) &&
            indices.Length == 0)
        {
            return GetUnderlyingType(mainType);
        }

        return UnderlyingType.None;
    }

    ///<summary>
    ///Get the underlying type of an expression.
    ///</summary>
    ///<returns> UnderlyingType, UnderlyingType.None if not a valid data type reference.</returns>
    public static UnderlyingType GetExpressionUnderlyingType(string item)
    {
        // Maps the main type name of the expression; a user type or an unknown name gives None.
        return GetUnderlyingType(GetDataType(item));
    }

    ///<summary>
    ///Get the type of a known method call or property.
    ///</summary>
    ///<returns> UnderlyingType, UnderlyingType.None if no type could be determined.</returns>
    private static UnderlyingType GetMemberUnderlyingType(string item)
    {
        if (item.Length == 0)
        {
            return UnderlyingType.None;
        }

        // Checked in the order Boolean, String, integer, so a member that matches more than one
        // list takes the first category.
        if (IsBooleanMethodOrProperty(item))
        {
            return UnderlyingType.Boolean;
        }

        if (IsStringMethodOrProperty(item))
        {
            return UnderlyingType.String;
        }

        if (IsIntegerMethodOrProperty(item, out var type))
        {
            return type;
        }

        return UnderlyingType.None;
    }

    ///<summary>
    ///Get the type of an item from its operators, literals and well-known calls.
    ///</summary>
    ///<returns> UnderlyingType, UnderlyingType.None if no type could be determined.</returns>
    private static UnderlyingType GetLiteralUnderlyingType(string item, bool skipLiterals)
    {
        // The order matters: Boolean operators are tested before shifts. In "a << 2" the '<' scan
        // steps over the second '<' and finds nothing more, so the shift test then gives Int when
        // FindClosingAngle pairs nothing.
        if (IsBooleanExpression(item, skipLiterals))
        {
            return UnderlyingType.Boolean;
        }

        if (IsStringLiteralOrCall(item))
        {
            return UnderlyingType.String;
        }

        if (IsCharacterExpression(item))
        {
            return UnderlyingType.Char;
        }

        // shiftReturnType starts as None, so it receives the shift's type.
        UnderlyingType shiftReturnType = UnderlyingType.None;
        if (IsShiftExpression(item, skipLiterals, ref shiftReturnType, out var type))
        {
            return shiftReturnType;
        }

        // A numeric literal whose type NumberHelperClass reports directly is returned as is; when
        // it reports None the value-based GetNumericLiteralType decides.
        if (NumberHelperClass.IsNumericLiteral(item, out type))
        {
            if (type != UnderlyingType.None)
            {
                return type;
            }

            return GetNumericLiteralType(item);
        }

        if (IsIntPtrSupported)
        {
            if (item.IndexOf('.') > 0 && OrdinalString.EndsWith(item, ".Zero"))
            {
                if (item == "IntPtr.Zero" || item == "System.IntPtr.Zero")
                {
                    return UnderlyingType.IntPtr;
                }

                if (item == "UIntPtr.Zero" || item == "System.UIntPtr.Zero")
                {
                    return UnderlyingType.UIntPtr;
                }
            }
        }

        // On .NET, Math.E and Math.PI are Double, and a listed Math method spanning the whole item
        // takes the type of its first argument through a recursive GetExpressionUnderlyingType
        // call, so Math.Max(a, 2) with a long is Long.
        if (s_isDotNetLanguage)
        {
            if (item.IndexOf('.') > -1)
            {
                if (OrdinalString.StartsWith(item, "Math.") || OrdinalString.StartsWith(item, "System.Math."))
                {
                    if (item is "Math.E" or "System.Math.E" or "Math.PI" or "System.Math.PI")
                    {
                        return UnderlyingType.Double;
                    }

                    if (item.IndexOf('(') > -1 && item.EndsWith(')'))
                    {
                        foreach (var methodName in s_mathMethodsPascalCase)
                        {
                            if (OrdinalString.StartsWith(item, "Math." + methodName + "(") || OrdinalString.StartsWith(item, "System.Math." + methodName + "("))
                            {
                                var parenIndex = item.IndexOf('(');
                                var endingParenIndex = BracketHelper.FindClosingBracket(item, parenIndex);
                                // The first '(' must close at the end, so Math.Abs(x).ToString()
                                // is not typed here.
                                if (endingParenIndex == item.Length - 1)
                                {
                                    var argString = BracketHelper.SubstringBetween(item, parenIndex, endingParenIndex);
                                    if (argString.Length > 0)
                                    {
                                        return GetExpressionUnderlyingType(TextHelper.SplitOutsideBrackets(argString, ',', false)[0]);
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        // The Java-style checks run for every language after the .NET ones: Math.pow(...) spanning
        // the item is Double, and the lowercase methods take the type of their first argument.
        if (item.IndexOf('.') > -1)
        {
            if (item is "Math.E" or "Math.PI")
            {
                return UnderlyingType.Double;
            }

            if (item.IndexOf('(') > -1 && item.EndsWith(')') && OrdinalString.StartsWith(item, "Math."))
            {
                if (OrdinalString.StartsWith(item, "Math.pow("))
                {
                    var parenIndex = item.IndexOf('(');
                    var endingParenIndex = BracketHelper.FindClosingBracket(item, parenIndex);
                    if (endingParenIndex == item.Length - 1)
                    {
                        return UnderlyingType.Double;
                    }
                }

                foreach (var methodName in s_mathMethodsLowercase)
                {
                    if (OrdinalString.StartsWith(item, "Math." + methodName + "("))
                    {
                        var parenIndex = item.IndexOf('(');
                        var endingParenIndex = BracketHelper.FindClosingBracket(item, parenIndex);
                        if (endingParenIndex == item.Length - 1)
                        {
                            var argString = BracketHelper.SubstringBetween(item, parenIndex, endingParenIndex);
                            if (argString.Length > 0)
                            {
                                return GetExpressionUnderlyingType(TextHelper.SplitOutsideBrackets(argString, ',', false)[0]);
                            }
                        }
                    }
                }
            }
        }

        return UnderlyingType.None;
    }

    public static void ClearCache()
    {
        // Empties the per-direction result caches; s_expressionTypeCache keeps its entries.
        s_targetTypeCache.Clear();
        s_sourceTypeCache.Clear();
    }

    ///<summary>
    ///Get the data type, generic arguments and array dimensions of an expression.
    ///</summary>
    ///<returns> True if a data type was found</returns>
    public static bool TryGetDataType(string item, out string dataType, out string genericArguments, out string arrayDimensions, bool explicitOnly = false, bool useSourceLanguage = false)
    {
        // Out values are reset first, so every false return leaves them empty.
        dataType = "";
        genericArguments = "";
        arrayDimensions = "";

        if (item == null)
        {
            return false;
        }

        // The trimmed text becomes the cache key unchangedItem, taken before parentheses, signs or
        // postfix operators are removed.
        item = item.Trim();


        if (item.Length == 0)
        {
            return false;
        }

        var unchangedItem = item;

        LanguageType langType;
        // Without AppCore.UseSourceLanguage the target language is always used and a
        // source-language request fails at once.
        if (AppCore.UseSourceLanguage)
            langType = useSourceLanguage ? LanguageOptions.SourceLanguage : LanguageOptions.TargetLanguage;
        else
        {
            langType = LanguageOptions.TargetLanguage;
            if (useSourceLanguage)
                return false;
        }

        bool cachedAsUnknown;
        // A cached literal type is spelled again for the current language, so one entry serves
        // both directions; it carries no generic arguments or dimensions.
        if (s_expressionTypeCache.TryGetValue(unchangedItem, out var itemType))
        {
            if (itemType != UnderlyingType.None)
            {
                dataType = GetTypeName(itemType, langType);
                return true;
            }

            // A cached None only skips GetLiteralUnderlyingType later; the other recognisers still
            // run.
            cachedAsUnknown = true;
        }
        else
            cachedAsUnknown = false;

        System.Collections.Generic.Dictionary<string, CachedDataType> dictionary;
        // Source and target requests read and write separate caches.
        if (useSourceLanguage)
        {
            dictionary = s_sourceTypeCache;
        }
        else
        {
            dictionary = s_targetTypeCache;
        }

        // A null entry is a remembered failure; any other entry returns all three parts without
        // further analysis.
        if (dictionary.TryGetValue(unchangedItem, out var cached))
        {
            if (cached is null)
            {
                return false;
            }
            dataType = cached.DataType;
            genericArguments = cached.GenericArguments;
            arrayDimensions = cached.ArrayDimensions;
            return true;
        }

        // Parentheses around the whole item are removed only after the cache checks, so the key
        // keeps the original text.
        RemoveEnclosingParens(ref item);

        if (item.Length == 0)
        {
            return false;
        }

        // A null literal has no type, and that failure is cached.
        if (item == KeywordHelper.NullKeyword)
        {
            dictionary.TryAdd(unchangedItem, null);
            return false;
        }

        bool objectCreationSyntaxCouldBePositivesNumber = false;
        // "!(...)" and "~(...)" are decided before anything else: in "!(a && b)" the matching '('
        // is at 1 and the text before it is the single '!', giving Boolean, while '~' gives Int.
        // The check needs the '(' above position 0, and these two results are not cached.
        if (item.EndsWith(')'))
        {
            int openParenPos = BracketHelper.FindOpeningBracket(item, item.Length - 1);
            if (openParenPos > 0)
            {
                var thingBeforeOpeningParen = item[..openParenPos].TrimEnd();
                if (thingBeforeOpeningParen.Length == 1)
                {
                    if (thingBeforeOpeningParen == "!")
                    {
                        dataType = GetTypeName(UnderlyingType.Boolean, langType);
                        return true;
                    }

                    if (thingBeforeOpeningParen == "~")
                    {
                        dataType = GetTypeName(UnderlyingType.Int, langType);
                        return true;
                    }
                }
            }
        }

        // A leading "++" or "--" is removed with no other effect, while a single sign or '~' sets
        // objectCreationSyntaxCouldBePositivesNumber and unwraps parentheses again, so "-(b)" is
        // typed as "b" with the promotion rules applied later.
        if (item[0] == '+')
        {
            if (OrdinalString.StartsWith(item, "++"))
            {
                item = item["++".Length..].TrimStart();
            }
            else
            {
                item = item[1..].TrimStart();
                if (item.Length == 0)
                {
                    // A lone sign leaves nothing to type.
                    return false;
                }
                objectCreationSyntaxCouldBePositivesNumber = true;
                RemoveEnclosingParens(ref item);
            }
        }
        else if (item[0] == '-')
        {
            if (OrdinalString.StartsWith(item, "--"))
            {
                item = item["--".Length..].TrimStart();
            }
            else
            {
                item = item[1..].TrimStart();

                if (item.Length == 0)
                {
                    return false;
                }
                objectCreationSyntaxCouldBePositivesNumber = true;
                RemoveEnclosingParens(ref item);
            }
        }
        else if (item[0] == '~')
        {
            item = item[1..].TrimStart();

            if (item.Length == 0)
            {
                return false;
            }
            objectCreationSyntaxCouldBePositivesNumber = true;
            RemoveEnclosingParens(ref item);
        }

        bool objectCreationSyntaxTreatAsPositiveNumber;
        // A trailing "++" or "--" is removed along with every other trailing '+' or '-' and sets
        // objectCreationSyntaxTreatAsPositiveNumber; a single trailing sign leaves text and flag
        // unchanged. For "i++" the rest is typed as "i".
        if (item.EndsWith('+'))
        {
            if (OrdinalString.EndsWith(item, "++"))
            {
                item = item.TrimEnd('+');

                if (item.Length == 0)
                {
                    return false;
                }
                objectCreationSyntaxTreatAsPositiveNumber = true;
            }
            else
            {
                objectCreationSyntaxTreatAsPositiveNumber = false;
            }
        }
        else if (item.EndsWith('-'))
        {
            if (OrdinalString.EndsWith(item, "--"))
            {
                item = item.TrimEnd('-');

                if (item.Length == 0)
                {
                    return false;
                }
                objectCreationSyntaxTreatAsPositiveNumber = true;
            }
            else
            {
                objectCreationSyntaxTreatAsPositiveNumber = false;
            }
        }
        else
            objectCreationSyntaxTreatAsPositiveNumber = false;

        // Casts, "as" and conversion or parse calls come first. With no generics or dimensions, a
        // leading sign promotes small types: "-(short)x" is stripped to "(short)x", cast to short,
        // and reported as int, cached under the original key.
        if (TryGetCastOrParseType(item, out dataType, out genericArguments, out arrayDimensions))
        {
            if (genericArguments.Length == 0 && arrayDimensions.Length == 0)
            {
                if (objectCreationSyntaxCouldBePositivesNumber && IsPromotedToInt(dataType))
                {
                    dataType = GetTypeName(UnderlyingType.Int, langType);
                }
            }

            dictionary.TryAdd(unchangedItem, new(dataType, genericArguments, arrayDimensions));
            return true;
        }

        // Object creation is tried for "new " followed by anything except an anonymous-object
        // brace.
        if (OrdinalString.StartsWith(item, "new ") && !OrdinalString.StartsWith(item, "new {"))
        {
            if (TryGetObjectCreationType(item, out dataType, out genericArguments, out arrayDimensions))
            {
                dictionary.TryAdd(unchangedItem, new(dataType, genericArguments, arrayDimensions));
                return true;
            }
        }

        // Brace initializers come next, then typeof and .class expressions.
        if (TryGetInitializerType(item, langType, out dataType, out genericArguments, out arrayDimensions))
        {
            dictionary.TryAdd(unchangedItem, new(dataType, genericArguments, arrayDimensions));
            return true;
        }

        if (TryGetTypeObjectType(item, out dataType))
        {
            dictionary.TryAdd(unchangedItem, new(dataType, "", ""));
            return true;
        }

        bool isFunctionCallResult = false;
        // isFunctionCallResult is set when the text before the final parenthesised group, with
        // leading '!' and spaces removed, equals the preceding expression that
        // ExpressionHelperClass finds at that '(' — the item is then one call such as a.b(c). Such
        // items skip the ternary and operator analysis below.
        if (item.EndsWith(')'))
        {
            var parenStart = BracketHelper.FindOpeningBracket(item, item.Length - 1);
            if (parenStart > 0)
            {
                var temp = item[..parenStart].TrimEnd();
                if (temp.Length > 0 && temp.TrimStart('!', ' ') == ExpressionHelperClass.GetPrecedingExpression(item, parenStart, EndPoint.None))
                {
                    isFunctionCallResult = true;
                }
            }
        }

        bool skipCheckingLiteralsIfNoParens = false;

        // Literal analysis runs unless the expression cache already holds None for this text; its
        // result, found or not, is stored there so later calls can skip it.
        if (!cachedAsUnknown)
        {
            UnderlyingType cshOnlyType = GetLiteralUnderlyingType(item, skipCheckingLiteralsIfNoParens);
            if (cshOnlyType != UnderlyingType.None)
            {
                // A leading sign turns Short, Byte, SByte and UnsignedShort into int, as unary
                // promotion does.
                if (objectCreationSyntaxCouldBePositivesNumber && IsPromotedToInt(cshOnlyType))
                {
                    dataType = GetTypeName(UnderlyingType.Int, langType);
                }
                else
                {
                    dataType = GetTypeName(cshOnlyType, langType);
                }
                s_expressionTypeCache.TryAdd(unchangedItem, cshOnlyType);
                return true;
            }
            else
                s_expressionTypeCache.TryAdd(unchangedItem, cshOnlyType);
        }

        // The ternary check runs only when a '?' is present and the item is not a single call.
        // abort means the ternary shape was found but neither branch could be typed; that failure
        // is cached and no later recognisers run.
        if (!skipCheckingLiteralsIfNoParens && !isFunctionCallResult && item.IndexOf('?') > -1)
        {
            if (TryGetTernaryType(item, out dataType, out genericArguments, out arrayDimensions, out bool abort))
            {
                dictionary.TryAdd(unchangedItem, new(dataType, genericArguments, arrayDimensions));
                return true;
            }

            if (abort)
            {
                dictionary.TryAdd(unchangedItem, null);
                return false;
            }
        }

        // noAssignmentSymbol records whether any '=' stands outside literals;
        // TryGetOperatorExpressionType clears it once it splits the item on an operator.
        bool noAssignmentSymbol = TextHelper.IndexOfOutsideLiterals(item, '=', 0) == -1;

        // Operator expressions cache only the type name, with empty generic arguments and
        // dimensions.
        if (!skipCheckingLiteralsIfNoParens && !isFunctionCallResult && TryGetOperatorExpressionType(item, langType, ref noAssignmentSymbol, out dataType, out genericArguments, out arrayDimensions, explicitOnly))
        {
            dictionary.TryAdd(unchangedItem, new(dataType, "", ""));
            return true;
        }

        // Dotted calls such as ToList or toCharArray are tried next.
        if (item.IndexOf('.') > -1)
        {
            if (TryGetConversionMethodType(item, langType, out dataType, out genericArguments, out arrayDimensions))
            {
                dictionary.TryAdd(unchangedItem, new(dataType, genericArguments, arrayDimensions));
                return true;
            }
        }

        // Names known to UserTypeHelperClass are resolved from its source or target table
        // according to useSourceLanguage, with the same sign promotion as above.
        if (useSourceLanguage && UserTypeHelperClass.Instance.TryGetSourceDataType(item, out dataType, out genericArguments, out arrayDimensions)
            || !useSourceLanguage && UserTypeHelperClass.Instance.TryGetDataType(item, out dataType, out genericArguments, out arrayDimensions))
        {

            if (genericArguments.Length == 0 && arrayDimensions.Length == 0)
            {
                if (objectCreationSyntaxCouldBePositivesNumber && IsPromotedToInt(dataType))
                {
                    dataType = GetTypeName(UnderlyingType.Int, langType);
                }
            }

            dictionary.TryAdd(unchangedItem, new(dataType, genericArguments, arrayDimensions));
            return true;
        }

        // When nothing else matched, a sign or postfix operator with no assignment left makes the
        // item int: "-foo" or "i++" with foo and i unknown both give int, unless operator analysis
        // cleared noAssignmentSymbol.
        if (noAssignmentSymbol && (objectCreationSyntaxCouldBePositivesNumber || objectCreationSyntaxTreatAsPositiveNumber))
        {
            dataType = GetTypeName(UnderlyingType.Int, langType);
            dictionary.TryAdd(unchangedItem, new(dataType, "", ""));
            return true;
        }
        // Well-known members such as s.Length or x.Contains(y) are the last resort, again with
        // sign promotion.
        itemType = GetMemberUnderlyingType(item);
        if (itemType != UnderlyingType.None)
        {
            if (objectCreationSyntaxCouldBePositivesNumber && IsPromotedToInt(itemType))
            {
                dataType = GetTypeName(UnderlyingType.Int, langType);
            }
            else
            {
                dataType = GetTypeName(itemType, langType);
            }
            return true;
        }

        // Every path that reaches here stores a null entry, so the same text fails fast next time.
        dictionary.TryAdd(unchangedItem, null);
        return false;
    }

    ///<summary>
    ///Get the type produced by well-known conversion methods such as toCharArray or ToList.
    ///</summary>
    private static bool TryGetConversionMethodType(string item, LanguageType language, out string dataType, out string genericArguments, out string arrayDimensions)
    {
        // toByteArray and toCharArray give byte[] and char[] with these fixed spellings whatever
        // the language.
        dataType = "";
        genericArguments = "";
        arrayDimensions = "";
        if (item.IndexOf('.') > -1 && item.EndsWith(')'))
        {
            if (OrdinalString.EndsWith(item, ".toByteArray()"))
            {
                dataType = "byte";
                arrayDimensions = "[]";
                return true;
            }

            if (OrdinalString.EndsWith(item, ".toCharArray()"))
            {
                dataType = "char";
                arrayDimensions = "[]";
                return true;
            }

            // closeParenPos holds the position of the '(' that matches the final ')'.
            var closeParenPos = BracketHelper.FindOpeningBracket(item, item.Length - 1);
            if (closeParenPos > -1)
            {
                var beforeCloseParen = item[..closeParenPos].Trim();
                // The call is accepted when the text before the '(' is a type name or is the whole
                // preceding expression found there. ToDictionary gives Dictionary with "<object,
                // object>", ToList gives List with "<object>", and ToArray gives an object array
                // spelled for the language.
                if (IdentifierHelper.IsTypeName(beforeCloseParen) || ExpressionHelperClass.GetPrecedingExpression(item, closeParenPos, EndPoint.None).Trim() == beforeCloseParen)
                {
                    if (OrdinalString.EndsWith(beforeCloseParen, ".ToDictionary"))
                    {
                        dataType = "Dictionary";
                        genericArguments = "<object, object>";
                        return true;
                    }

                    if (OrdinalString.EndsWith(beforeCloseParen, ".ToList"))
                    {
                        dataType = "List";
                        genericArguments = "<object>";
                        return true;
                    }

                    if (OrdinalString.EndsWith(beforeCloseParen, ".ToArray"))
                    {
                        dataType = GetTypeName(UnderlyingType.Object, language);
                        arrayDimensions = "[]";
                        return true;
                    }
                }
            }
        }

        return false;
    }

    private static bool TryGetTypeObjectType(string item, out string dataType)
    {
        // typeof(...) covering the whole item gives System.Type; any text ending in ".class", such
        // as String.class, gives java.lang.Class.
        dataType = "";
        if (item.EndsWith(')') && OrdinalString.StartsWith(item, "typeof("))
        {
            int parenPos = item.IndexOf('(');
            if (BracketHelper.FindClosingBracket(item, parenPos) == item.Length - 1)
            {
                dataType = "System.Type";
                return true;
            }
        }

        if (OrdinalString.EndsWith(item, ".class"))
        {
            dataType = "java.lang.Class";
            return true;
        }

        return false;
    }

    private static bool TryGetInitializerType(string item, LanguageType language, out string dataType,
        out string genericArguments, out string arrayDimensions)
    {
        dataType = "";
        genericArguments = "";
        arrayDimensions = "";

        // Counts the leading '{' characters, skipping whitespace, and remembers the position of
        // the last one: for "{{1, 2}, {3, 4}}" index ends at 1 and curlyCount at 2.
        if (item[0] == '{')
        {
            bool isObjectInPlaceInstance = false;
            var bal = item;
            int index = 0;
            int curlyCount = 1;
            for (int ctr = 1; ctr < bal.Length; ctr++)
            {
                if (Char.IsWhiteSpace(bal[ctr]))
                {
                    // do nothing
                }
                else if (bal[ctr] != '{')
                {
                    break;
                }
                else
                {
                    index = ctr;
                    curlyCount++;
                }
            }

            // The contents of that innermost brace are split on top-level commas, and the first
            // element alone decides the element type: "1" in the example.
            var balNext = BracketHelper.SubstringBetween(bal, index);
            if (balNext.Length > 0)
            {
                var first = TextHelper.SplitOutsideBrackets(balNext, ',', false)[0].Trim();
                // Visual Basic anonymous types introduced by "new With" are not typed here.
                if (!LanguageOptions.VisualBasicSource || !OrdinalString.StartsWith(first, "new With"))
                {
                    // A cancel request stops before the recursive call.
                    if (AppCore.CancelRequested) return false;

                    // The element's own generic arguments and dimensions are kept; an untypeable
                    // element makes the array an Object array in the language's spelling.
                    if (TryGetDataType(first, out var mainType, out var arrays, out var indices))
                    {
                        dataType = mainType;
                        genericArguments = arrays;
                        if (!isObjectInPlaceInstance)
                        {
                            arrayDimensions = indices;
                        }
                    }
                    else
                    {
                        dataType = GetTypeName(UnderlyingType.Object, language);
                    }

                    if (!isObjectInPlaceInstance)
                    {
                        // One bracket pair is appended holding curlyCount - 1 commas, so the
                        // example becomes "[,]"; a single-brace list whose element is typed int
                        // with "[]" becomes "[][]".
                        arrayDimensions = arrayDimensions + "[" + TextHelper.Repeat(curlyCount - 1, ",") + "]";
                    }

                    return true;
                }
            }
        }

        return false;
    }

    private static bool TryGetTernaryType(string item, out string dataType, out string genericArguments,
        out string arrayDimensions, out bool abort)
    {
        // abort is set only when the shape is a whole-item ternary and neither branch has a type;
        // the other false returns let TryGetDataType continue.
        dataType = "";
        genericArguments = "";
        arrayDimensions = "";
        abort = false;
        int questionIdx = TextHelper.IndexOfOutsideLiterals(item, '?', 0);
        if (questionIdx > -1)
        {
            int colonIdx = ExpressionHelperClass.FindTernaryColon(item, questionIdx);
            // A colon must follow the '?' and must not be the last character.
            if (colonIdx > -1 && colonIdx > questionIdx && ((colonIdx + 1) < item.Length))
            {
                ExpressionHelperClass.FindTernaryConditionStart(item, questionIdx, false, out int conditionStart);
                // The condition must start at the beginning and the else part must reach the end,
                // so the ternary spans the whole item rather than one operand of it.
                if (conditionStart != 0)
                {
                    return false;
                }

                ExpressionHelperClass.FindTernaryElseEnd(item, colonIdx, out int elseEnd);
                if (elseEnd != item.Length - 1) // the else part must reach the end of the item
                {
                    return false;
                }

                // "(a ? b : c) + 1" is rejected: its first '(' closes at 10, after the colon at 7
                // but before the end.
                if (item[0] == '(')
                {
                    int temp = BracketHelper.FindClosingBracket(item, 0);
                    if (temp > colonIdx && temp < item.Length - 1)
                    {
                        return false;
                    }
                }

                // A final parenthesised group that opens before the colon, other than at position
                // 0, also shows the ternary is nested, as in "g(a ? b : c)".
                if (item.EndsWith(')'))
                {
                    int temp = BracketHelper.FindOpeningBracket(item, item.Length - 1);
                    if (temp < colonIdx && temp > 0)
                    {
                        return false;
                    }
                }

                if (AppCore.CancelRequested) return false;
                // The then part lies between '?' and ':', the else part after ':'.
                string hsSpecialIfThenElseTrimmed = item[(questionIdx + 1)..colonIdx].Trim();
                string hsSpecialIfThenElseUntrimmed =
                    item[(colonIdx + 1)..].Trim();

                bool hsThen = TryGetDataType(hsSpecialIfThenElseTrimmed, out string cl_hsThenType,
                    out string cl_hsThenArrays, out string cl_hsThenIndices);
                // An Object branch makes the whole ternary Object in the target language, with
                // that branch's dimensions but no generic arguments.
                if (GetUnderlyingType(cl_hsThenType) == UnderlyingType.Object)
                {
                    dataType = GetTypeName(UnderlyingType.Object, LanguageOptions.TargetLanguage);
                    arrayDimensions = cl_hsThenIndices;
                    return true;
                }

                if (AppCore.CancelRequested) return false;

                // Trailing ')' characters with no opening partner are stripped from the else part
                // one at a time until the last ')' is matched or none remains.
                while (hsSpecialIfThenElseUntrimmed.EndsWith(')'))
                {
                    if (BracketHelper.FindOpeningBracket(hsSpecialIfThenElseUntrimmed, hsSpecialIfThenElseUntrimmed.Length - 1) != -1)
                    {
                        break;
                    }

                    hsSpecialIfThenElseUntrimmed = hsSpecialIfThenElseUntrimmed.Remove(hsSpecialIfThenElseUntrimmed.Length - 1, 1);
                }

                bool hsElse = TryGetDataType(
                    hsSpecialIfThenElseUntrimmed, out string cl_hsElseType, out string cl_hsElseArrays,
                    out string cl_hsElseIndices);
                if (GetUnderlyingType(cl_hsElseType) == UnderlyingType.Object)
                {
                    dataType = GetTypeName(UnderlyingType.Object, LanguageOptions.TargetLanguage);
                    arrayDimensions = cl_hsElseIndices;
                    return true;
                }

                // The then branch wins when typed; the else branch is used only when the then
                // branch is not.
                if (hsThen)
                {
                    dataType = cl_hsThenType;
                    genericArguments = cl_hsThenArrays;
                    arrayDimensions = cl_hsThenIndices;
                    return true;
                }
                else if (hsElse)
                {
                    dataType = cl_hsElseType;
                    genericArguments = cl_hsElseArrays;
                    arrayDimensions = cl_hsElseIndices;
                    return true;
                }

                abort = true;
                return false;
            }
        }

        return false;
    }

    ///<summary>
    ///Get the type of an expression built with logical, arithmetic or bitwise operators.
    ///</summary>
    private static bool TryGetOperatorExpressionType(string item, LanguageType language, ref bool noAssignmentSymbol, out string dataType, out string genericArguments, out string arrayDimensions, bool explicitOnly)
    {

        // item is a local copy, so the signs deleted below do not change the caller's text.
        dataType = "";
        genericArguments = "";
        arrayDimensions = "";

        // A '+' or '-' directly after '*', '+', '-' or '/', ignoring spaces, is a sign and is
        // deleted: "a * -b" becomes "a * b". A sign at position 0 stays, as the loop needs an
        // index above 0.
        foreach (char ch in s_unaryOperators)
        {
            int index = -1;
            while ((index = item.IndexOf(ch, index + 1)) > 0)
            {
                switch (TextHelper.PreviousNonSpaceChar(item, index - 1))
                {
                    case '*':
                    case '+':
                    case '-':
                    case '/':
                        item = item.Remove(index, 1);
                        break;
                }
            }
        }

        // A top-level "&&" or "||" makes the item Boolean; with no '(' in the item, the bracket
        // test is skipped.
        var andIndex = TextHelper.IndexOfOutsideLiterals(item, "&&", 0, true);
        if (andIndex > -1)
        {
            if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, andIndex, ParenStyle.Round))
            {
                dataType = GetTypeName(UnderlyingType.Boolean, language);
                return true;
            }
        }
        {
            var orIndex = TextHelper.IndexOfOutsideLiterals(item, "||", 0, true);
            if (orIndex > -1)
            {
                if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, orIndex, ParenStyle.Round))
                {
                    dataType = GetTypeName(UnderlyingType.Boolean, language);
                    return true;
                }
            }

            // Operators are tried in this order and each is split only at top level; '-' comes
            // first, so "a - b + c" splits into "a" and "b + c", and the second part is typed
            // recursively.
            foreach (var op in new char[] { '-', '+', '/', '*', '&', '|', '^', '%' })
            {
                // An operator absent or only at position 0 is not tried.
                if (item.IndexOf(op) > 0)
                {
                    var lst = TextHelper.SplitOutsideBrackets(item, op, false);
                    if (lst.Count > 1)
                    {
                        // If any part after the first begins with '>', the '-' belongs to an arrow
                        // "->" and this operator is skipped.
                        if (op == '-')
                        {
                            bool isSingleArrowOperator = false;

                            for (int ctr = 1; ctr < lst.Count; ctr++)
                            {
                                if (TextHelper.IsWordStartingAt(lst[ctr], 0, '>', true))
                                {
                                    isSingleArrowOperator = true;
                                    break;
                                }
                            }

                            if (isSingleArrowOperator)
                            {
                                continue;
                            }
                        }

                        // Clears the flag that TryGetDataType reads for its final int fallback.
                        noAssignmentSymbol = false;

                        // For '&', '^' and '|', an operand that cannot be typed makes the result
                        // Int instead of failing.
                        var isOperatorThatWillForceItemIntoLongDataType =
                            op is '&' or '^' or '|';

                        // onlyNumberFound is set whenever the operand scan stops early; the other
                        // flags and charNumberCount record what each typed operand was.
                        bool onlyNumberFound = false;
                        bool doubleNumberFound = false;
                        bool floatNumberFound = false;
                        bool decimalNumberFound = false;

                        int charNumberCount = 0;

                        UnderlyingType shiftReturnType = UnderlyingType.None;

                        for (int ctr = 0; ctr < lst.Count; ctr++)
                        {
                            if (AppCore.CancelRequested) return false;

                            // Each operand is typed recursively, overwriting the out values, so on
                            // an early String or other non-numeric return they describe that
                            // operand.
                            if (TryGetDataType(lst[ctr].Trim(), out
                                    dataType, out genericArguments, out arrayDimensions))
                            {
                                if (genericArguments.Length == 0 && arrayDimensions.Length == 0)
                                {
                                    var temp = GetUnderlyingType(dataType);
                                    // A String operand with '+' or '&' makes the whole item
                                    // String, as in "\"n=\" + n"; with other operators it reaches
                                    // the checks below.
                                    if (temp == UnderlyingType.String)
                                    {
                                        if (op is '+' or '&')
                                        {
                                            return true;
                                        }
                                    }

                                    // Any Boolean operand makes the item Boolean.
                                    if (temp == UnderlyingType.Boolean)
                                    {
                                        return true;
                                    }
                                    else if (temp == UnderlyingType.Double)
                                    {
                                        doubleNumberFound = true;
                                    }
                                    else if (temp == UnderlyingType.Float)
                                    {
                                        floatNumberFound = true;
                                    }
                                    else if (temp == UnderlyingType.Decimal)
                                    {
                                        decimalNumberFound = true;
                                    }
                                    else if (IsIntegralDataType(temp))
                                    {
                                        // Integral operands widen shiftReturnType only until a
                                        // Double or Float has been seen.
                                        if (!doubleNumberFound && !floatNumberFound)
                                        {
                                            WidenIntegralType(temp, ref shiftReturnType);
                                        }
                                    }
                                    else if (temp == UnderlyingType.Char)
                                    {
                                        charNumberCount++;
                                    }
                                    else
                                    {
                                        // An operand of another type, such as a user class or
                                        // Object, becomes the item's type when no numeric or char
                                        // operand came before it: for "v1 + v2" with v1 a user
                                        // struct, its type is the result. Otherwise the scan stops
                                        // early.
                                        if (charNumberCount == 0 && !doubleNumberFound && !floatNumberFound &&
                                            !decimalNumberFound && shiftReturnType == UnderlyingType.None)
                                        {
                                            return true;
                                        }

                                        onlyNumberFound = true;
                                        break;
                                    }
                                }
                                else
                                {
                                    onlyNumberFound = true;
                                    break;
                                }
                            }
                            else
                            {
                                onlyNumberFound = true;
                                break;
                            }
                        }

                        // After an early stop a Double seen so far still gives Double; for
                        // non-bitwise operators the break leaves the operator loop so the method
                        // returns false, while '&', '^' and '|' give Int.
                        if (onlyNumberFound)
                        {
                            if (doubleNumberFound)
                            {
                                dataType = GetTypeName(UnderlyingType.Double, language);
                                return true;
                            }

                            if (!isOperatorThatWillForceItemIntoLongDataType)
                            {
                                break;
                            }

                            dataType = GetTypeName(UnderlyingType.Int, language);
                            return true;
                        }
                        else
                        {
                            // With every operand typed the widest kind wins: Double, then Float,
                            // then Decimal, then the widened integral type, then Int when every
                            // operand was a Char. For "a + 1.5" with a an int, Int is widened
                            // first and Double then wins.
                            if (doubleNumberFound)
                            {
                                dataType = GetTypeName(UnderlyingType.Double, language);
                                return true;
                            }
                            else if (floatNumberFound)
                            {
                                dataType = GetTypeName(UnderlyingType.Float, language);
                                return true;
                            }
                            else if (decimalNumberFound)
                            {
                                dataType = GetTypeName(UnderlyingType.Decimal, language);
                                return true;
                            }
                            else if (shiftReturnType != UnderlyingType.None)
                            {
                                dataType = GetTypeName(shiftReturnType, language);
                                return true;
                            }
                            else if (charNumberCount == lst.Count)
                            {
                                // charNumberCount equals the part count only when all operands
                                // were Char, since an integral operand would already have set
                                // shiftReturnType.
                                dataType = GetTypeName(UnderlyingType.Int, language);
                                return true;
                            }
                        }
                    }
                }
            }

            // No operator produced a type.
            return false;
        }
    }

    ///<summary>
    ///Can a value of the source type be assigned to the target type without loss?
    ///</summary>
    public static bool IsAssignable(UnderlyingType source, UnderlyingType target)
    {
        // A signed integral source never fits an unsigned target, and each target then lists the
        // sources that are wider or of the opposite sign. (Int, Short) is false, (Short, Int)
        // true, (UnsignedShort, Int) true, (Byte, SByte) false. Pairs no rule names, including any
        // with a non-integral type such as (Double, Int), are true.
        if (IsSignedDataType(source) && IsUnsignedDataType(target))
        {
            return false;
        }

        if (target == UnderlyingType.SByte)
        {
            if (source is UnderlyingType.Int or UnderlyingType.Long or UnderlyingType.Short or UnderlyingType.Byte or UnderlyingType.UnsignedInt or UnderlyingType.UnsignedLong or UnderlyingType.UnsignedShort)
                return false;
        }
        else if (target == UnderlyingType.Byte)
        {
            if (source is UnderlyingType.UnsignedInt or UnderlyingType.UnsignedLong or UnderlyingType.UnsignedShort)
                return false;
        }
        else if (target == UnderlyingType.Short)
        {
            if (source is UnderlyingType.Int or UnderlyingType.Long or UnderlyingType.UnsignedInt or UnderlyingType.UnsignedLong or UnderlyingType.UnsignedShort)
                return false;
        }
        else if (target == UnderlyingType.UnsignedShort)
        {
            if (source is UnderlyingType.UnsignedInt or UnderlyingType.UnsignedLong)
                return false;
        }
        else if (target == UnderlyingType.Int)
        {
            if (source is UnderlyingType.Long or UnderlyingType.UnsignedInt or UnderlyingType.UnsignedLong)
                return false;
        }
        else if (target == UnderlyingType.UnsignedInt)
        {
            if (source is UnderlyingType.UnsignedLong)
                return false;
        }
        else if (target == UnderlyingType.Long)
        {
            if (source is UnderlyingType.UnsignedLong)
                return false;
        }

        return true;
    }

    ///<summary>
    ///Get the data type, generic arguments and array dimensions of an object creation expression.
    ///</summary>
    private static bool TryGetObjectCreationType(string item, out string dataType,
        out string genericArguments, out string arrayDimensions)
    {
        // The caller has checked for "new ", so the first space precedes the type name read by
        // IdentifierHelper.ReadIdentifier; an empty name fails.
        genericArguments = "";
        arrayDimensions = "";
        int newIndex = item.IndexOf(' ');
        dataType =
            IdentifierHelper.ReadIdentifier(item, newIndex + 1);
        if (dataType.Length == 0)
        {
            return false;
        }

        // emptyBracketStart is the index just after the type name, searched from the first space.
        int emptyBracketStart = OrdinalString.IndexOf(item, dataType, newIndex) +
                                dataType.Length;
        int emptyBracketEnd = emptyBracketStart;
        if (emptyBracketStart < item.Length)
        {
            char c = TextHelper.NextNonSpaceChar(item, emptyBracketStart);
            // Generic arguments keep their angle brackets, as in "<string, int>"; an unmatched '<'
            // fails, and text that ends at the '>' is complete.
            if (c == '<')
            {
                int genericTypeStart = item.IndexOf('<', emptyBracketStart);
                int genericTypeEnd = BracketHelper.FindClosingAngle(item, genericTypeStart);
                if (genericTypeEnd == -1)
                {
                    return false;
                }

                genericArguments = item.Substring(genericTypeStart, 1 + genericTypeEnd - genericTypeStart);
                if (genericTypeEnd + 1 == item.Length)
                {
                    return true;
                }

                emptyBracketEnd = genericTypeEnd + 1;
                c = TextHelper.NextNonSpaceChar(item, emptyBracketEnd);
            }

            // Array creation keeps only the brackets and commas of the size list, so "new int[3,
            // 4]" gives dimensions "[,]".
            if (c == '[')
            {
                int squareStart = item.IndexOf('[', emptyBracketEnd);
                int squareEnd = BracketHelper.FindClosingSquare(item, squareStart);
                if (squareEnd > -1)
                {
                    // When an initializer follows the brackets and is itself followed by '[', as
                    // in "new int[] {1, 2}[0]", the item indexes the new array and the method
                    // fails; an unmatched '{' fails too.
                    if (squareEnd + 1 < item.Length && TextHelper.NextNonSpaceChar(item, squareEnd + 1) == '{')
                    {
                        int curlyEnd = item.IndexOf('{', squareEnd + 1);
                        int curlyStart = BracketHelper.FindClosingBracket(item, curlyEnd);
                        if (curlyStart == -1)
                        {
                            return false;
                        }
                        if (TextHelper.NextNonSpaceChar(item, curlyStart + 1) == '[')
                        {
                            return false;
                        }
                    }

                    string substring = item.Substring(squareStart, 1 + squareEnd - squareStart);
                    arrayDimensions =
                        TextHelper.KeepOnly(substring, "[],");
                }
            }
            else if (c == '(')
            {
                // A constructor call that ends the item succeeds; one followed by '.' is a member
                // access on the new object, as in "new Foo().Bar()", and fails so later
                // recognisers can type it.
                int parenStart = item.IndexOf('(', emptyBracketEnd);
                int parenEnd = BracketHelper.FindClosingSquare(item, parenStart);
                if (parenEnd > -1)
                {
                    if (parenEnd == item.Length - 1)
                    {
                        return true;
                    }

                    if (TextHelper.NextNonSpaceChar(item, parenEnd + 1) == '.')
                    {
                        return false;
                    }
                }
            }
        }

        // Any other shape is accepted with the type name read above.
        return true;
    }

    ///<summary>
    ///Get the data type of an "as" expression, a cast, or a conversion or parse call.
    ///</summary>
    private static bool TryGetCastOrParseType(string item, out string dataType, out string genericArguments, out string arrayDimensions)
    {
        dataType = "";
        genericArguments = "";
        arrayDimensions = "";

        // An " as " outside round brackets types the item by the text after it, split by
        // SplitDataType, so "o as List<string>" gives List with "<string>".
        var asCheck = TextHelper.IndexOfWord(item, " as ", 0, true);
        if (asCheck > -1)
        {
            if (item.IndexOf('(') <= -1 || !BracketHelper.IsWithinBrackets(item, asCheck, ParenStyle.Round))
            {
                ExpressionHelperClass.SplitDataType(item[(asCheck + " as ".Length)..].Trim(), out
                    dataType, out genericArguments, out arrayDimensions);
                return true;
            }
        }

        // The remaining forms are calls or casts and need a '('.
        if (item.IndexOf('(') == -1)
        {
            return false;
        }

        // On .NET a leading "System." is dropped from the local copy, so
        // "System.Convert.ToInt32(s)" is tested as "Convert.ToInt32(s)".
        if (s_isDotNetLanguage && item.IndexOf('.') > -1 && OrdinalString.StartsWith(item, "System."))
        {
            item = item.Substring("System.".Length);
        }

        if (item.IndexOf('.') > -1 && s_isDotNetLanguage)
        {
            if (OrdinalString.StartsWith(item, "Convert.To") ||
                OrdinalString.StartsWith(item, "System.Convert.To"))
            {
                // The word after the first ".To" selects the type, spelled for the target
                // language: "Convert.ToInt32(s)" is int for C# and Integer for VB. Unknown names
                // leave dataType empty and fall through.
                int pos = OrdinalString.IndexOf(item, ".To");
                switch (IdentifierHelper.ReadWord(item, pos + 1))
                {
                    case "ToString":
                        dataType = GetTargetTypeName(UnderlyingType.String);
                        break;
                    case "ToBoolean":
                        dataType = GetTargetTypeName(UnderlyingType.Boolean);
                        break;
                    case "ToDouble":
                        dataType = GetTargetTypeName(UnderlyingType.Double);
                        break;
                    case "ToSingle":
                        dataType = GetTargetTypeName(UnderlyingType.Float);
                        break;
                    case "ToChar":
                        dataType = GetTargetTypeName(UnderlyingType.Char);
                        break;
                    case "ToDateTime":
                        dataType = GetTargetTypeName(UnderlyingType.Date);
                        break;
                    case "ToDecimal":
                        dataType = GetTargetTypeName(UnderlyingType.Decimal);
                        break;
                    case "ToInt32":
                        dataType = GetTargetTypeName(UnderlyingType.Int);
                        break;
                    case "ToInt16":
                        dataType = GetTargetTypeName(UnderlyingType.Short);
                        break;
                    case "ToInt64":
                        dataType = GetTargetTypeName(UnderlyingType.Long);
                        break;
                    case "ToByte":
                        dataType = GetTargetTypeName(UnderlyingType.Byte);
                        break;
                    case "ToSByte":
                        dataType = GetTargetTypeName(UnderlyingType.SByte);
                        break;
                    case "ToUInt32":
                        dataType = GetTargetTypeName(UnderlyingType.UnsignedInt);
                        break;
                    case "ToUInt16":
                        dataType = GetTargetTypeName(UnderlyingType.UnsignedShort);
                        break;
                    case "ToUInt64":
                        dataType = GetTargetTypeName(UnderlyingType.UnsignedLong);
                        break;
                }

                // The first '(' must close at the very end; "Convert.ToInt32(s).ToString()"
                // returns false here without trying the later forms.
                if (dataType.Length > 0)
                {
                    int parenIndex = item.IndexOf('(');
                    if (parenIndex == -1)
                    {
                        return false;
                    }

                    if (BracketHelper.FindClosingBracket(item, parenIndex) != item.Length - 1)
                    {
                        return false;
                    }

                    return true;
                }
            }
        }

        // Java parse methods are matched by their exact class-and-method prefix and are not
        // limited to .NET.
        if (item.IndexOf('.') > -1 && OrdinalString.IndexOf(item, ".parse") > -1)
        {
            if (OrdinalString.StartsWith(item, "Boolean.parseBoolean("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Boolean);
            }
            else if (OrdinalString.StartsWith(item, "Double.parseDouble("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Double);
            }
            else if (OrdinalString.StartsWith(item, "Float.parseFloat("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Float);
            }
            else if (OrdinalString.StartsWith(item, "Integer.parseInt("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Int);
            }
            else if (OrdinalString.StartsWith(item, "Short.parseShort("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Short);
            }
            else if (OrdinalString.StartsWith(item, "Long.parseLong("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Long);
            }
            else if (OrdinalString.StartsWith(item, "UInteger.parseUInt("))
            {
                dataType = GetTargetTypeName(UnderlyingType.UnsignedInt);
            }
            else if (OrdinalString.StartsWith(item, "UShort.parseUShort("))
            {
                dataType = GetTargetTypeName(UnderlyingType.UnsignedShort);
            }
            else if (OrdinalString.StartsWith(item, "ULong.parseULong("))
            {
                dataType = GetTargetTypeName(UnderlyingType.UnsignedLong);
            }
            else if (OrdinalString.StartsWith(item, "Byte.parseByte("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Byte);
            }
            else if (OrdinalString.StartsWith(item, "SByte.parseSByte("))
            {
                dataType = GetTargetTypeName(UnderlyingType.SByte);
            }

            // The same whole-item rule as for the Convert calls.
            if (dataType.Length > 0)
            {
                int parenIndex = item.IndexOf('(');
                if (parenIndex == -1)
                {
                    return false;
                }

                if (BracketHelper.FindClosingBracket(item, parenIndex) != item.Length - 1)
                {
                    return false;
                }

                return true;
            }
        }

        // .NET Parse methods accept keyword, class and VB spellings: int.Parse, Int32.Parse and
        // Integer.Parse all give Int.
        if (s_isDotNetLanguage && item.IndexOf('.') > -1 && OrdinalString.IndexOf(item, ".Parse") > -1)
        {
            if (OrdinalString.StartsWith(item, "bool.Parse(") || OrdinalString.StartsWith(item, "Boolean.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Boolean);
            }
            else if (OrdinalString.StartsWith(item, "double.Parse(") || OrdinalString.StartsWith(item, "Double.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Double);
            }
            else if (OrdinalString.StartsWith(item, "float.Parse(") || OrdinalString.StartsWith(item, "Single.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Float);
            }
            else if (OrdinalString.StartsWith(item, "char.Parse(") || OrdinalString.StartsWith(item, "Char.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Char);
            }
            else if (OrdinalString.StartsWith(item, "Date.Parse(") || OrdinalString.StartsWith(item, "DateTime.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Date);
            }
            else if (OrdinalString.StartsWith(item, "decimal.Parse(") || OrdinalString.StartsWith(item, "Decimal.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Decimal);
            }
            else if (OrdinalString.StartsWith(item, "int.Parse(") || OrdinalString.StartsWith(item, "Integer.Parse(") || OrdinalString.StartsWith(item, "Int32.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Int);
            }
            else if (OrdinalString.StartsWith(item, "short.Parse(") || OrdinalString.StartsWith(item, "Short.Parse(") || OrdinalString.StartsWith(item, "Int16.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Short);
            }
            else if (OrdinalString.StartsWith(item, "long.Parse(") || OrdinalString.StartsWith(item, "Long.Parse(") || OrdinalString.StartsWith(item, "Int64.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Long);
            }
            else if (OrdinalString.StartsWith(item, "byte.Parse(") || OrdinalString.StartsWith(item, "Byte.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.Byte);
            }
            else if (OrdinalString.StartsWith(item, "sbyte.Parse(") || OrdinalString.StartsWith(item, "SByte.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.SByte);
            }
            else if (OrdinalString.StartsWith(item, "uint.Parse(") || OrdinalString.StartsWith(item, "UInteger.Parse(") || OrdinalString.StartsWith(item, "UInt32.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.UnsignedInt);
            }
            else if (OrdinalString.StartsWith(item, "ushort.Parse(") || OrdinalString.StartsWith(item, "UShort.Parse(") || OrdinalString.StartsWith(item, "UInt16.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.UnsignedShort);
            }

            else if (OrdinalString.StartsWith(item, "ulong.Parse(") || OrdinalString.StartsWith(item, "ULong.Parse(") || OrdinalString.StartsWith(item, "UInt64.Parse("))
            {
                dataType = GetTargetTypeName(UnderlyingType.UnsignedLong);
            }

            if (dataType.Length > 0)
            {
                int parenIndex = item.IndexOf('(');
                if (parenIndex == -1)
                {
                    return false;
                }

                if (BracketHelper.FindClosingBracket(item, parenIndex) != item.Length - 1)
                {
                    return false;
                }

                return true;
            }
        }

        // A C-style cast: the leading parenthesised group must close before the end, so "(a + b)"
        // alone is not a cast.
        if (item[0] == '(')
        {
            int parenEnd = BracketHelper.FindClosingBracket(item, 0);
            if (parenEnd == -1)
            {
                return false;
            }

            if (parenEnd == item.Length - 1)
            {
                return false;
            }

            // Trailing '*', '&' and spaces are trimmed from the content, then a trailing "[...]"
            // and "<...>" are cut to test the base name: "(List<int>[])x" checks "List".
            var varLiteral = BracketHelper.SubstringBetween(item, 0, parenEnd).TrimEnd('*', '&', ' ');
            if (varLiteral.Length > 0)
            {
                string varLiteralEnd;
                if (varLiteral.EndsWith(']'))
                {
                    int bracketIndex = varLiteral.Length - 1;
                    bracketIndex = BracketHelper.FindOpeningBracket(varLiteral, bracketIndex);
                    varLiteralEnd = varLiteral[..bracketIndex].TrimEnd();
                }
                else
                {
                    varLiteralEnd = varLiteral;
                }

                if (varLiteralEnd.Length > 0)
                {
                    string varLiteralEndChopped;
                    if (varLiteralEnd.EndsWith('>'))
                    {
                        int bracketIndex = varLiteralEnd.Length - 1;
                        bracketIndex = BracketHelper.FindOpeningAngle(varLiteralEnd, bracketIndex);
                        varLiteralEndChopped = varLiteralEnd[..bracketIndex].TrimEnd();
                    }
                    else
                    {
                        varLiteralEndChopped = varLiteralEnd;
                    }

                    if (IdentifierHelper.IsTypeName(varLiteralEndChopped))
                    {
                        // The cast must apply to the whole rest: in "(int)a + b"
                        // GetFollowingExpression returns "a", which differs from "a + b", so the
                        // item is left for operator analysis.
                        var rightItem = item[(parenEnd + 1)..].Trim();
                        var rightNoParenItem =
                            ExpressionHelperClass.GetFollowingExpression(rightItem, -1, EndPoint.None).Trim();
                        if (rightNoParenItem != rightItem)
                        {
                            return false;
                        }

                        // The full content, with generics and dimensions, becomes the result.
                        ExpressionHelperClass.SplitDataType(varLiteral, out
                            dataType, out genericArguments,
                            out arrayDimensions);
                        return true;
                    }
                }
            }
        }

        return false;
    }

    public static string GetFullTypeName(string typeName, int scopeId)
    {
        // Names starting with "System." on .NET or with "java." are returned untouched; otherwise
        // a user class visible in scopeId supplies its FullName, and any other name comes back
        // unchanged.
        if (typeName.IndexOf('.') > -1)
        {
            if (s_isDotNetLanguage && OrdinalString.StartsWith(typeName, "System."))
            {
                return typeName;
            }
            else if (OrdinalString.StartsWith(typeName, "java."))
                return typeName;
        }

        if (UserTypeHelperClass.Instance.TryGetClass(typeName,
                scopeId, out UserClass value))
        {
            return value.FullName;
        }

        return typeName;
    }

    ///<summary>
    ///Return the value whose key names the same type as the type name.
    ///</summary>
    /// <typeparam name="T"></typeparam>
    public static T FindByTypeName<T>(string typeName, System.Collections.Generic.IReadOnlyDictionary<string, T> values)
    {
        // An empty name gives default(T).
        if (typeName.Length == 0)
            return default(T);

        NormalizeTypeName(ref typeName);

        // After normalisation an exact key wins at once.
        if (values.TryGetValue(typeName, out var handledCase))
        {
            return handledCase;
        }

        // Three full passes over the keys then try package, import and using-namespace matching in
        // turn; within a pass the first key in enumeration order that matches is returned.
        foreach (var key in values.Keys)
        {
            var varType2 = key;
            NormalizeComparedTypeName(ref varType2);
            if (MatchesInPackage(typeName, varType2,
                    CurrentFile.Instance.PackageName))
            {
                return values[key];
            }
        }

        foreach (var key in values.Keys)
        {
            var varType2 = key;
            NormalizeComparedTypeName(ref varType2);
            if (MatchesInImports(typeName, varType2,
                    CurrentFile.Instance.Imports))
            {
                return values[key];
            }
        }

        foreach (var key in values.Keys)
        {
            var varType2 = key;
            NormalizeComparedTypeName(ref varType2);
            if (MatchesInNamespaces(typeName, varType2,
                    TypeNameHelper.UsingNamespaces))
            {
                return values[key];
            }
        }

        return default(T);
    }

    ///<summary>
    ///Return the declaration that names the same type as the type name.
    ///</summary>
    /// <typeparam name="T"></typeparam>
    public static T FindByTypeName<T>(string typeName, int scopeId, System.Collections.Generic.IReadOnlyList<T> declarations) where T : NamedDeclaration
    {
        // An empty name gives default(T).
        if (typeName.Length == 0)
            return default(T);

        NormalizeTypeName(ref typeName);

        // scopeId -1 accepts declarations from any scope; otherwise only those with the same
        // ScopeId are compared. Four passes, exact full name, package, imports and namespaces,
        // return the first declaration in list order within the earliest pass that matches.
        foreach (var t in declarations)
        {
            if (scopeId == -1 || t.ScopeId == scopeId)
            {
                var varType2_ = t.FullName;
                NormalizeComparedTypeName(ref varType2_);
                if (typeName == varType2_)
                {
                    return t;
                }
            }
        }

        foreach (var t in declarations)
        {
            if (scopeId == -1 || t.ScopeId == scopeId)
            {
                var varType2_ = t.FullName;
                NormalizeComparedTypeName(ref varType2_);
                if (MatchesInPackage(typeName, varType2_,
                        CurrentFile.Instance.PackageName))
                {
                    return t;
                }
            }
        }

        foreach (var t in declarations)
        {
            if (scopeId == -1 || t.ScopeId == scopeId)
            {
                var varType2_ = t.FullName;
                NormalizeComparedTypeName(ref varType2_);
                if (MatchesInImports(typeName, varType2_,
                        CurrentFile.Instance.Imports))
                {
                    return t;
                }
            }
        }

        foreach (var t in declarations)
        {
            if (scopeId == -1 || t.ScopeId == scopeId)
            {
                var varType2_ = t.FullName;
                NormalizeComparedTypeName(ref varType2_);
                if (MatchesInNamespaces(typeName, varType2_, TypeNameHelper.UsingNamespaces))
                {
                    return t;
                }
            }
        }

        return default(T);
    }

    private static void NormalizeTypeName(ref string typeName)
    {
        // Normalises through TypeNameHelper.Normalize with its flag set to false.
        TypeNameHelper.Normalize(ref typeName, false);
    }

    private static void NormalizeComparedTypeName(ref string typeName)
    {
    }

    ///<summary>
    ///Do both names refer to the same type, directly or through a short version or alias?
    ///</summary>
    public static bool IsSameType(string typeName, string otherTypeName)
    {

        // For a Java source, the import options let a short name match the java.util package or
        // its concurrent, function or stream sub-packages before any normalisation: "Map" matches
        // "java.util.Map" when ImportJavaUtil is set.
        if (ConversionSettings.IsJavaSource && OrdinalString.StartsWith(otherTypeName, "java.util."))
        {
            if (Options.Instance.ImportJavaUtil && "java.util." + typeName == otherTypeName)
            {
                return true;
            }
            if (Options.Instance.ImportJavaUtilConcurrent && "java.util.concurrent." + typeName == otherTypeName)
            {
                return true;
            }
            if (Options.Instance.ImportJavaUtilFunction && "java.util.function." + typeName == otherTypeName)
            {
                return true;
            }
            if (Options.Instance.ImportJavaUtilStream && "java.util.stream." + typeName == otherTypeName)
            {
                return true;
            }
        }

        NormalizeTypeName(ref typeName);
        NormalizeComparedTypeName(ref otherTypeName);

        // If only the first name carries "System.", SystemTypeHelper.AddSystemPrefix is applied to
        // the other before they are compared.
        if (OrdinalString.StartsWith(typeName, "System.") &&
            !OrdinalString.StartsWith(otherTypeName, "System."))
        {
            otherTypeName = SystemTypeHelper.AddSystemPrefix(otherTypeName);
        }

        // Exact equality, package, imports and namespaces are then tried in that order.
        if (typeName == otherTypeName)
        {
            return true;
        }

        if (MatchesInPackage(typeName, otherTypeName,
                CurrentFile.Instance.PackageName))
        {
            return true;
        }

        if (MatchesInImports(typeName, otherTypeName,
                CurrentFile.Instance.Imports))
        {
            return true;
        }

        if (MatchesInNamespaces(typeName, otherTypeName,
                TypeNameHelper.UsingNamespaces))
        {
            return true;
        }

        return false;
    }

    ///<summary>
    ///Do both names map to the same underlying type?
    ///</summary>
    private static bool HaveSameUnderlyingType(string typeName, string otherTypeName)
    {
        // Two spellings of one mapped type match, such as "int" and "Integer" under a Java source;
        // a name that maps to None never matches.
        UnderlyingType underlyingType = GetUnderlyingType(typeName);
        if (underlyingType != UnderlyingType.None && GetUnderlyingType(otherTypeName) == underlyingType)
        {
            return true;
        }

        return false;
    }

    ///<summary>
    ///Do both names refer to the same type within the package?
    ///</summary>
    ///<returns> True or false</returns>
    private static bool MatchesInPackage(string typeName, string otherTypeName,
        string packageName)
    {
        // Every test except the final fallback needs otherTypeName at least as long as typeName. A
        // java.lang name matches its short form: ("String", "java.lang.String") is true.
        if (otherTypeName.Length >= typeName.Length)
        {
            if (otherTypeName.IndexOf('.') > -1 &&
                otherTypeName == "java.lang." + typeName)
            {
                return true;
            }

            // An empty typeName matches when otherTypeName is the package itself or one of its
            // leading segments, such as "p" for package "p.q".
            if (typeName.Length == 0)
            {
                if (packageName == otherTypeName)
                {
                    return true;
                }
                else if (packageName.IndexOf('.') > -1)
                {
                    if (OrdinalString.StartsWith(packageName,
                            otherTypeName + "."))
                    {
                        return true;
                    }
                }
            }
            else if (packageName.Length == 0)
            {
                if (typeName.IndexOf('.') > -1)
                {
                    if (OrdinalString.EndsWith(typeName,
                            "." + otherTypeName))
                    {
                        return true;
                    }
                }
            }
            else if (packageName.IndexOf('.') > -1)
            {
                // For a dotted package the candidate prefixes come from CurrentFile. With an
                // imported and a nested package, the imported package's dots become '*' so the
                // split on '.' keeps it whole, then are restored: "p.q" and "r.s" give ["p.q",
                // "r", "s"]. Without an imported package the package name itself is split.
                List<string> packageNames;
                string importedPackages = "";
                importedPackages =
                    CurrentFile.Instance.ImportedPackage;
                if (importedPackages.Length > 0)
                {
                    string nestedPackage = CurrentFile.Instance.NestedPackage;
                    if (nestedPackage.Length > 0)
                    {
                        packageNames = TextHelper.SplitOutsideBrackets(
                            importedPackages.Replace('.', '*') + "." + nestedPackage, '.', false);
                        packageNames[0] = packageNames[0].Replace('*', '.');
                    }
                    else
                    {
                        packageNames =
                            new List<string> { importedPackages };
                    }
                }
                else
                {
                    packageNames = TextHelper.SplitOutsideBrackets(packageName, '.', false);
                }

                string prefix = "";
                // Each segment either begins typeName or is added to prefix, and prefix + typeName
                // is compared with otherTypeName exactly or by suffix. Package "a.b" with ("Foo",
                // "a.b.Foo"): after "a" the candidate is "a.Foo", after "b" it is "a.b.Foo", which
                // matches.
                for (int ctr = 0; ctr < packageNames.Count; ctr++)
                {
                    if (typeName == packageNames[ctr] ||
                        typeName.IndexOf('.') > -1 &&
                        OrdinalString.StartsWith(typeName,
                            packageNames[ctr] + "."))
                    {
                        string src = prefix + typeName;
                        if (src == otherTypeName)
                        {
                            return true;
                        }

                        // The suffix test is skipped for candidates that start with the imported
                        // package and a dot.
                        if (!OrdinalString.StartsWith(src,
                                importedPackages + ".") &&
                            OrdinalString.EndsWith(src, "." + otherTypeName))
                        {
                            return true;
                        }

                        if (ctr < packageNames.Count - 1)
                        {
                            prefix = prefix + packageNames[ctr] + ".";
                            src = prefix + typeName;
                            if (src == otherTypeName)
                            {
                                return true;
                            }

                            if (!OrdinalString.StartsWith(src,
                                    importedPackages + ".") &&
                                OrdinalString.EndsWith(src, "." + otherTypeName))
                            {
                                return true;
                            }
                        }
                    }
                    else
                    {
                        prefix = prefix + packageNames[ctr] + ".";
                        string src = prefix + typeName;
                        if (src == otherTypeName)
                        {
                            return true;
                        }

                        if (!OrdinalString.StartsWith(src,
                                importedPackages + ".") &&
                            OrdinalString.EndsWith(src, "." + otherTypeName))
                        {
                            return true;
                        }
                    }
                }
            }
            else
            {
                // For a one-segment package, package + "." + typeName must equal otherTypeName or
                // end with "." + otherTypeName, or typeName must already carry the package prefix:
                // package "app" matches ("Foo", "app.Foo").
                if (OrdinalString.StartsWith(typeName, packageName + ".") &&
                    OrdinalString.EndsWith(typeName, "." + otherTypeName))
                {
                    return true;
                }

                var trimmedItemType2 = packageName + "." + typeName;
                if (trimmedItemType2 == otherTypeName)
                {
                    return true;
                }

                if (OrdinalString.EndsWith(trimmedItemType2,
                        "." + otherTypeName))
                {
                    return true;
                }
            }
        }

        // Finally two non-generic, non-array names match when they map to the same underlying
        // type.
        if (typeName.Length > 0
            && !typeName.EndsWith(']')
            && !otherTypeName.EndsWith(']')
            && !typeName.EndsWith('>')
            && !otherTypeName.EndsWith('>')
            && HaveSameUnderlyingType(typeName, otherTypeName))
        {
            return true;
        }

        return false;
    }

    ///<summary>
    ///Do both names refer to the same type through one of the namespaces?
    ///</summary>
    private static bool MatchesInNamespaces(string typeName, string otherTypeName,
        System.Collections.Generic.IReadOnlyList<string> namespaces)
    {
        // otherTypeName may not be shorter than typeName, a null list never matches, and empty
        // entries are skipped.
        if (otherTypeName.Length < typeName.Length)
        {
            return false;
        }

        if (namespaces == null)
        {
            return false;
        }

        foreach (var item in namespaces)
        {
            if (item.Length == 0)
            {
                continue;
            }

            // An empty typeName matches a namespace equal to otherTypeName, or one starting with
            // otherTypeName + "." when otherTypeName has no namespace part of its own.
            if (typeName.Length == 0)
            {
                if (item == otherTypeName)
                {
                    return true;
                }
                else if (ExpressionHelperClass.GetNamespacePart(
                             otherTypeName).Length == 0 && item.IndexOf('.') > -1)
                {
                    if (OrdinalString.StartsWith(item,
                            otherTypeName + "."))
                    {
                        return true;
                    }
                }
            }
            else if (otherTypeName.IndexOf('.') > -1)
            {
                // Otherwise otherTypeName must be dotted and end with "." + typeName; it then
                // matches when the namespace entry equals or starts with its namespace part, or
                // with otherTypeName itself when that part is empty.
                if (OrdinalString.EndsWith(otherTypeName,
                        "." + typeName))
                {
                    var dataTypeToCheck = ExpressionHelperClass.GetNamespacePart(
                        otherTypeName);
                    if (dataTypeToCheck.Length == 0)
                    {
                        if (item == otherTypeName ||
                            OrdinalString.StartsWith(item,
                                otherTypeName + "."))
                        {
                            return true;
                        }
                    }
                    else
                    {
                        if (item == dataTypeToCheck ||
                            OrdinalString.StartsWith(item, dataTypeToCheck + "."))
                        {
                            return true;
                        }
                    }

                    // The last test needs otherTypeName to start with the namespace and be no
                    // longer than namespace + "." + typeName: using "System.Text" with
                    // ("StringBuilder", "System.Text.StringBuilder") gives 11 + 13 + 1 = 25, equal
                    // to its length, so it matches.
                    if (OrdinalString.StartsWith(otherTypeName, item + ".") &&
                        item.Length + typeName.Length + 1 >=
                        otherTypeName.Length)
                    {
                        return true;
                    }
                }
            }
        }

        return false;
    }

    ///<summary>
    ///Do both names refer to the same type through one of the imports?
    ///</summary>
    private static bool MatchesInImports(string typeName, string otherTypeName,
        System.Collections.Generic.IReadOnlyList<string> imports)
    {
        // After the length guard CurrentFile.Instance.IsSameType is asked first, even when imports
        // is null.
        if (otherTypeName.Length < typeName.Length)
        {
            return false;
        }

        if (CurrentFile.Instance.IsSameType(typeName,
                otherTypeName))
        {
            return true;
        }

        if (imports == null)
        {
            return false;
        }

        // For a dotted otherTypeName, an empty typeName matches any import that prefixes it;
        // otherwise import + "." + typeName must equal it exactly, so import "java.util" matches
        // ("List", "java.util.List").
        if (otherTypeName.IndexOf('.') > -1)
        {
            foreach (var item in imports)
            {
                if (typeName.Length == 0)
                {
                    if (!OrdinalString.StartsWith(otherTypeName, item + "."))
                    {
                        continue;
                    }

                    return true;
                }

                if (item + "." + typeName == otherTypeName)
                {
                    return true;
                }
            }
        }

        return false;
    }

    ///<summary>
    ///Is the type name the Nullable type?
    ///</summary>
    public static bool IsNullableName(string typeName)
    {
        // Only the exact spellings Nullable and System.Nullable count; generic arguments travel
        // separately and are not part of the name.
        if (typeName.Length > 0)
        {
            if (typeName == "Nullable" || typeName == "System.Nullable")
            {
                return true;
            }
        }
        return false;
    }

    public static bool IsNullable(string item)
    {
        // Looks only at the main type name; the generic arguments are not checked.
        if (TryGetDataType(item, out var itemType, out _, out _) && IsNullableName(itemType))
        {
            return true;
        }

        return false;
    }

    public static bool IsNullable(string item, out string argumentType)
    {
        argumentType = "";
        // The argument type is the first generic argument, so an item without generic arguments is
        // not reported as Nullable by this overload.
        if (TryGetDataType(item, out var itemType, out var arrays, out _) && IsNullableName(itemType) && arrays.Length > 0)
        {
            argumentType = GenericsHelper.GetArgument(arrays, 0);
            return true;
        }

        return false;
    }

    public static bool IsNotNullable(string item)
    {
        // False both for a Nullable and for an item that cannot be typed; true only for a typed,
        // non-Nullable item.
        if (TryGetDataType(item, out var itemType, out _, out _))
        {
            return !IsNullableName(itemType);
        }

        return false;
    }

    /// <summary>
    /// True for a Nullable whose first generic argument is numeric, such as Nullable&lt;double&gt;.
    /// </summary>
    public static bool IsNullableNumeric(string item) => TryGetDataType(item, out var itemType, out var arrays, out _) && IsNullableName(itemType) && IsNumericDataType(GenericsHelper.GetArgument(arrays, 0));

    /// <summary>
    /// The same test from a name and its generic argument text.
    /// </summary>
    public static bool IsNullableNumeric(string typeName, string genericArguments) => IsNullableName(typeName) && IsNumericDataType(GenericsHelper.GetArgument(genericArguments, 0));

    /// <summary>
    /// Types the item first, then applies the name-and-arguments test below.
    /// </summary>
    public static bool IsIntegralOrNullableIntegral(string item) => TryGetDataType(item, out var itemType, out var arrays, out _) && IsIntegralOrNullableIntegralType(itemType, arrays);

    public static bool IsIntegralOrNullableIntegralType(string typeName, string genericArguments) => IsIntegralOrNullableIntegralType(typeName, genericArguments, out _);

    public static bool IsIntegralOrNullableIntegralType(string typeName, string genericArguments, out UnderlyingType type)
    {
        string value;
        // With generic arguments only Nullable is allowed, and its first argument is tested;
        // without them the name itself is tested. ("Nullable", "<long>") gives Long, ("List",
        // "<int>") gives false with None.
        if (genericArguments.Length > 0)
        {
            if (IsNullableName(typeName))
            {
                value = GenericsHelper.GetArgument(genericArguments, 0);
            }
            else
            {
                type = UnderlyingType.None;
                return false;
            }
        }
        else
        {
            value = typeName;
        }

        return IsIntegralDataType(value, out type);
    }

    public static bool IsBooleanOrNullableBoolean(string typeName, string genericArguments)
    {
        // The same Nullable unwrapping, testing for Boolean.
        string value;
        if (genericArguments.Length > 0)
        {
            if (IsNullableName(typeName))
            {
                value = GenericsHelper.GetArgument(genericArguments, 0);
            }
            else
                return false;
        }
        else
        {
            value = typeName;
        }
        return GetUnderlyingType(value) == UnderlyingType.Boolean;
    }

    public static bool IsCharOrNullableChar(string typeName, string genericArguments)
    {
        // The same Nullable unwrapping, testing for Char.
        string value;
        if (genericArguments.Length > 0)
        {
            if (IsNullableName(typeName))
            {
                value = GenericsHelper.GetArgument(genericArguments, 0);
            }
            else
                return false;
        }
        else
        {
            value = typeName;
        }
        return GetUnderlyingType(value) == UnderlyingType.Char;
    }

    ///<summary>
    ///Is the type name at the given position of the line used as a type?
    ///</summary>
    ///<param name="line"> The expression.</param>
    ///<param name="position"> Position of the type name.</param>
    ///<param name="typeName"> The type name.</param>
    ///<param name="unused"></param>
    ///<returns> True or false</returns>
    public static bool IsUsedAsType(string line, int position, string typeName, bool unused = false)
    {
        // ctr2 is the index just past the name and str the text before it; the answer comes from
        // the characters and words around that span, checked in a fixed order.
        int ctr2 = position + typeName.Length;
        string str;
        if (position > 0)
        {
            str = line[..position];
        }
        else
        {
            str = "";
        }

        // Preceded by the new keyword and a space, the result is false.
        if (position > 0 && TextHelper.IsWordEndingAt(str, str.Length - 1, KeywordHelper.NewKeyword + " ", false, true))
        {
            return false;
        }

        if (position > 0)
        {
            // After as, is or instanceof the result is false; after "+=" or "-=" it is true unless
            // a '.' directly follows the name.
            if (TextHelper.IsWordEndingAt(line, position - 1, "as", true, true))
            {
                return false;
            }

            if (TextHelper.IsWordEndingAt(line, position - 1, "is", true, true))
            {
                return false;
            }

            if (TextHelper.IsWordEndingAt(line, position - 1, "+=", true, true) ||
                TextHelper.IsWordEndingAt(line, position - 1, "-=", true, true))
            {
                if (ctr2 >= line.Length || line[ctr2] != '.')
                {
                    return true;
                }
            }

            if (TextHelper.IsWordEndingAt(line, position - 1, "instanceof", true, true))
            {
                return false;
            }
        }

        // c stays '\0' when the name ends the line, so none of the next-character tests fire.
        char c = '\0';

        // if the next character is one of these, then it is definitely num
        if (ctr2 < line.Length)
        {
            c = TextHelper.NextNonSpaceChar(line, ctr2);

            // The next non-space character decides many cases: '-', '+', '/', '*', or a single '|'
            // or '&' give true; "||" and "&&" fail their case guards and reach the default branch,
            // which has no case for them.
            switch (c)
            {
                case '-':
                case '+':
                case '/':
                    return true;
                case '|' when !TextHelper.IsWordStartingAt(line, ctr2, "||", true, true):
                case '*':
                    return true;
                case '&' when !TextHelper.IsWordStartingAt(line, ctr2, "&&", true, true):
                    return true;
                case ',':
                    // A ',' outside angle brackets gives true, except on lines using
                    // CPlusNames.Printf together with the Double or Float name, or lines with ':'
                    // and the Double, LongDouble or Float name, which give false. Inside angle
                    // brackets the later checks decide.
                    if (line.IndexOf('<') <= -1 || !BracketHelper.IsWithinBrackets(line, position, ParenStyle.Angle))
                    {
                        if (TextHelper.IndexOfWord(line, CPlusNames.Printf, 0, true) > -1)
                        {
                            if (TextHelper.IndexOfWord(line, CPlusNames.Double, 0, true) > -1 || TextHelper.IndexOfWord(line, CPlusNames.Float, 0, true) > -1)
                            {
                                return false;
                            }
                        }

                        if (line.IndexOf(':') > -1)
                        {
                            if (TextHelper.IndexOfWord(line, CPlusNames.Double, 0, true) > -1 || TextHelper.IndexOfWord(line, CPlusNames.LongDouble, 0, true) > -1 || TextHelper.IndexOfWord(line, CPlusNames.Float, 0, true) > -1)
                            {
                                return false;
                            }
                        }

                        return true;
                    }

                    break;
                default:
                    switch (c)
                    {
                        case ')':
                            {
                                // Before ')', a cast target gives false; otherwise the group
                                // closed by the next ')' is examined, and sizeof, typeof or
                                // CPlusNames.Sizeof before it, or CPlusNames.StaticCast around
                                // exactly this name, give false. Anything else before ')' gives
                                // true.
                                if (CastHelper.IsCastTarget(line, typeName, position))
                                {
                                    return false;
                                }

                                int startCastingParenExpression = line.IndexOf(')', ctr2);
                                int castingStartParen = BracketHelper.FindOpeningBracket(line, startCastingParenExpression);
                                if (castingStartParen > 0)
                                {
                                    if (TextHelper.IsWordEndingAt(line, castingStartParen - 1, "sizeof", true, true))
                                    {
                                        return false;
                                    }

                                    if (TextHelper.IsWordEndingAt(line, castingStartParen - 1, "typeof", true, true))
                                    {
                                        return false;
                                    }

                                    if (TextHelper.IsWordEndingAt(line, castingStartParen - 1, CPlusNames.Sizeof, true, true))
                                    {
                                        return false;
                                    }

                                    if (BracketHelper.SubstringInside(line, castingStartParen, startCastingParenExpression).Trim() == typeName)
                                    {
                                        if (TextHelper.IsWordEndingAt(line, castingStartParen - 1, CPlusNames.StaticCast, true, true))
                                        {
                                            return false;
                                        }
                                    }
                                }

                                return true;
                            }
                        case '(':
                            return true;
                        // Before '<', a matched angle group followed by '(' makes a generic call
                        // such as Foo<int>(x), which gives true.
                        case '<':
                            {
                                int idx = line.IndexOf('<', ctr2);
                                int halt = BracketHelper.FindClosingAngle(line, idx);
                                if (halt > -1 && halt + 1 < line.Length)
                                {
                                    if (TextHelper.NextNonSpaceChar(line, halt + 1) == '(')
                                    {
                                        return true;
                                    }
                                }

                                break;
                            }
                        case '>':
                            {
                                // A '>' after the name with '<' right before it, as in "<T>",
                                // gives false.
                                if (TextHelper.PreviousNonSpaceChar(line, position - 1) == '<')
                                {
                                    return false;
                                }

                                break;
                            }
                        case '=':
                        case '!':
                            return true;
                        case '[':
                            {
                                // Before '[', the result is true unless the character before the
                                // name is absent, '<', ',', '(', '.', a letter, a digit or '_';
                                // for "= a[0]" the preceding '=' gives true.
                                if (position > 0)
                                {
                                    var pc = TextHelper.PreviousNonSpaceChar(line, position - 1);
                                    switch (pc)
                                    {
                                        case '\0':
                                        case '<':
                                            break;
                                        default:
                                            if (pc != ',' && pc != '(' && pc != '.' && !IdentifierHelper.IsLetter(pc) && !char.IsDigit(pc) && pc != '_')
                                                return true;
                                            break;
                                    }
                                }
                                break;
                            }
                    }

                    break;
            }
        }

        // Followed by '.' and a word, a user-declared class decides: the word being one of its
        // members gives false, any other word true. Names that are not user classes fall through.
        if (c == '.')
        {
            var follows = IdentifierHelper.ReadWord(line, ctr2 + 1);
            if (follows.Length > 0)
            {
                if (UserTypeHelperClass.Instance.TryGetClass(typeName, out UserClass userClass))
                {
                    if (userClass.HasMember(follows))
                    {
                        return false;
                    }
                    return true;
                }
            }
        }

        // For an undotted name a user enum gives true; a user delegate gives false when followed
        // by its own name or alias, or by an identifier that is not a keyword, and true otherwise.
        if (typeName.IndexOf('.') == -1)
        {
            if (UserTypeHelperClass.Instance.EnumDeclaredByUser(typeName))
            {
                return true;
            }

            if (UserTypeHelperClass.Instance.TryGetDelegate(typeName, out UserDelegate userDelegate))
            {
                if (ctr2 < line.Length)
                {
                    var succeedingChars = line.AsSpan()[ctr2..].TrimStart();
                    if (TextHelper.IsWordStartingAt(succeedingChars, 0, typeName, false, true) ||
                         (userDelegate.Alias.Length > 0 && TextHelper.IsWordStartingAt(succeedingChars, 0, userDelegate.Alias, false, true)))
                    {
                        return false;
                    }
                    if (IdentifierHelper.IsIdentifierStart(c)
                        && !KeywordHelper.IsKeyword(IdentifierHelper.ReadIdentifier(line, ctr2)))
                    {
                        return false;
                    }
                }

                return true;
            }
        }

        // Finally the character before the name decides: after '>' it is true when the angle group
        // is itself preceded by the same name, after '(' always false, and after ']' true.
        if (position > 0)
        {
            char pc = TextHelper.PreviousNonSpaceChar(line, position - 1);

            if (pc == '>')
            {
                int trickyTemplatePos = line.LastIndexOf('>', position - 1);
                int clFindOpenAngleIndex =
                    BracketHelper.FindOpeningAngle(line, trickyTemplatePos);
                

                if (clFindOpenAngleIndex > -1 && typeName.Length > 0 && TextHelper.IsWordEndingAt(line, clFindOpenAngleIndex - 1, typeName,
                    true, true))
                {
                    return true;
                }
            }
            else if (pc == '(')
            {
                if (TextHelper.IsWordEndingAt(str, str.Length - 1, "foreach (", false, true))
                {
                    return false;
                }

                TextHelper.IsWordEndingAt(str, str.Length - 1, "for (", false, true);
                return false;
            }
            else if (pc == ']')
            {
                return true;
            }
            else if (IdentifierHelper.IsWordChar(pc))
            {
                // After a word: class, struct, interface, enum and delegate give false; a modifier
                // or keyword gives true only when it is also a primitive type name, with "in" also
                // true when no '.' follows; any other word gives true, as in "Foo x" for the name
                // x.
                var prevWord = IdentifierHelper.GetWordBefore(line, position - 1);
                if (prevWord.Length == 0)
                {
                    return false;
                }

                if (prevWord == "class" || prevWord == "struct" || prevWord == "interface" || prevWord == "enum" || prevWord == "delegate")
                {
                    return false;
                }

                if (KeywordHelper.IsModifier(prevWord))
                {
                    if (IsPrimitiveDataType(prevWord))
                    {
                        return true;
                    }

                    return false;
                }
                else if (KeywordHelper.IsKeyword(prevWord))
                {
                    if (IsPrimitiveDataType(prevWord))
                    {
                        return true;
                    }
                    if (c != '.')
                    {
                        if (prevWord == "in")
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return true;
            }
        }

        // No rule applied.
        return false;
    }

    ///<summary>
    ///A method name whose call returns an integral type.
    ///</summary>
    private sealed class IntegerMethod
    {
        /// <summary>
        /// Set once by the constructor and never changed.
        /// </summary>
        private readonly string _name;
        private readonly UnderlyingType _type;
        private readonly bool _instanceRequired;

        public IntegerMethod(string name, UnderlyingType type, bool instanceRequired)
        {
            _name = name;
            _type = type;
            _instanceRequired = instanceRequired;
        }

        public bool Matches(string item, out UnderlyingType type)
        {
            // item is the text before the call's '('. Dotted text ending with a dot and the name
            // matches whether or not a receiver is required; without the requirement any text
            // ending with the name matches, so "len" matches len(x) and "std.stoi" matches itself.
            // A failed match sets type to None.
            if (item.IndexOf('.') > -1 && OrdinalString.EndsWith(item, "." + _name))
            {
                type = _type;
                return true;
            }

            if (!_instanceRequired && OrdinalString.EndsWith(item, _name))
            {
                type = _type;
                return true;
            }

            type = UnderlyingType.None;
            return false;
        }
    }
}

internal static partial class DataTypeHelperClass
{
    /// <summary>
    /// _g1862 forwards to IsNumericDataType.
    /// </summary>
    public static bool _g1862(UnderlyingType type) => IsNumericDataType(type);
    /// <summary>
    /// Forwards both names unchanged to IsSameType.
    /// </summary>
    public static bool ElvaLin_g1911(string typeName, string otherTypeName) => IsSameType(typeName, otherTypeName);
    /// <summary>
    /// Also forwards both names, in the same order, to IsSameType.
    /// </summary>
    public static bool Copyright_LorriVik_g1911(string typeName, string otherTypeName) => IsSameType(typeName, otherTypeName);
    /// <summary>
    /// _g1630 forwards to TryGetDataType; its two optional flags arrive there as explicitOnly and
    /// useSourceLanguage.
    /// </summary>
    public static bool _g1630(string item, out string dataType, out string genericArguments, out string arrayDimensions, bool isTranslateDataType = false, bool isApplicationType = false) => TryGetDataType(item, out dataType, out genericArguments, out arrayDimensions, isTranslateDataType, isApplicationType);
}
