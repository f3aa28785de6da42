/*
 * Works out which .NET namespaces a translated file needs and strips their qualifiers from the
 * code. The constructor builds a fixed table of namespaces, each with type names.
 * UpdateNamespaceInfo searches the file text for "Namespace." followed by a listed type, removes
 * the prefix and marks that namespace active. NamespaceImports then returns the active names, plus
 * System.Linq when ImportLinq was called. Active flags accumulate over every file passed to one
 * instance.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

internal sealed class CSTranslator
{
    /// <summary>
    /// Static, so it is shared by all instances; each constructor resets it, which cancels an
    /// earlier ImportLinq call.
    /// </summary>
    private static bool mLinqImported;
    private readonly List<NamespaceInfo> mNamespaceInfoList = new List<NamespaceInfo>();

    public CSTranslator()
    {
        mLinqImported = false;

        // NamespaceInfo drops every listed name for which ProgramTypes.Instance.IsProgramType(t,
        // 0) is true. Such a name then no longer causes its namespace prefix to be stripped.
        mNamespaceInfoList.Add(new NamespaceInfo("System", new[]{ "Action", "ArgumentException", "Array", "Attribute", "AttributeTargets", "AttributeUsage",
                                                                  "Console", "Convert", "DateTime", "DayOfWeek", "Enum", "Environment", "Exception", "Func",
                                                                  "ICloneable", "IComparable", "IDisposable", "Math", "MidpointRounding", "NonSerialized",
                                                                  "Obsolete", "Predicate", "Random", "Serializable", "StringComparer", "StringComparison",
                                                                  "TimeSpan", "Type" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Collections", new[]{ "ArrayList", "BitArray", "DictionaryEntry", "Hashtable" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Collections.Concurrent", new[]{ "ConcurrentDictionary", "ConcurrentBag" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Collections.Generic", new[]{ "Comparer", "Dictionary", "HashSet", "ICollection", "IComparer", "IDictionary",
                                                                                      "IEnumerable", "IEnumerator", "IList", "ISet", "KeyValuePair", "LinkedList",
                                                                                      "List", "SortedDictionary", "SortedSet", "Stack" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Diagnostics", new[]{ "Debug" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Globalization", new[]{ "UnicodeCategory" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.IO", new[]{ "Directory", "File", "FileAccess", "FileMode", "FileStream", "MemoryStream", "Path", "Stream",
                                                                     "StreamReader", "StreamWriter", "FileStream_Output", "FileStream_Input", "MemoryStream_Output",
                                                                     "MemoryStream_Input", "Stream_Output", "Stream_Input", "StreamWriter_BufferedWriter",
                                                                     "StreamWriter_OutputStreamWriter", "StreamWriter_FileWriter", "StreamReader_BufferedReader",
                                                                     "StreamReader_OutputStreamReader", "StreamReader_FileReader" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Linq", new[]{ "Enumerable" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Numerics", new[]{ "BigInteger" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Reflection", new[]{ "BindingFlags" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Runtime.InteropServices", new[]{ "DllImport" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Text", new[]{ "Encoding", "StringBuilder" }));
        mNamespaceInfoList.Add(new NamespaceInfo("System.Threading", new[]{ "Monitor", "Thread", "ThreadStart" }));
    }

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares mNamespaceInfoList and its NamespaceInfo
    /// objects, so Active flags set through either copy show in both.
    /// </summary>
    public CSTranslator Clone => (CSTranslator)this.MemberwiseClone();

    public static void ImportLinq()
    {
        mLinqImported = true;
    }

    public void UpdateNamespaceInfo(ref string fileContent)
    {
        // When TranslationSettings.IgnoreProgram is set, content starting with "Imports " is left
        // untouched and marks nothing.
        if (TranslationSettings.IgnoreProgram && StringExtensions.StartsWithText(fileContent, "Imports "))
            return;

        // Every table entry is checked, even after an earlier one matched, and Active is only ever
        // set to true here.
        foreach (NamespaceInfo namespaceInfo in mNamespaceInfoList)
        {
            if (UpdateNamespaceInfo(ref fileContent, namespaceInfo))
                namespaceInfo.Active = true;
        }
    }

    private bool UpdateNamespaceInfo(ref string fileContent, NamespaceInfo nameSpaceInfo)
    {
        // Without any '.' there can be no qualified name, so the scan is skipped.
        if (fileContent.IndexOf('.') == -1)
            return false;

        bool removeNamespace;
        bool updated = false;
        int index = -1;
        // Each search resumes one character past the previous hit. After a removal, that position
        // lies inside the now unqualified type name.
        while ((index = JavaStringUtility.IndexOf(fileContent, nameSpaceInfo.Name, index + 1, true)) > -1)
        {
            // When AppCore.Aborter is set, the method returns false at once, so this namespace is
            // not marked active even if earlier hits were already stripped from fileContent.
            if (AppCore.Aborter)
                return false;

            // A hit counts only if a '.' follows directly, so a bare "System" with no dot is
            // skipped.
            if (JavaStringUtility.GetChar(fileContent, index + nameSpaceInfo.Name.Length) != '.')
                continue;

            removeNamespace = false;

            // When filtering left no types, every qualified use of this namespace is stripped.
            if (nameSpaceInfo.Types.Count == 0)
            {
                removeNamespace = true;
            }
            else
            {
                // For Name "System.Text" and text "System.Text.StringBuilder sb", startIndex is
                // index + 12, the position of "StringBuilder".
                int startIndex = index + (nameSpaceInfo.Name + ".").Length;
                string token = TokenExtractor.ExtractToken(fileContent, startIndex);
                if (token.Length > 0)
                {
                    foreach (string t in nameSpaceInfo.Types)
                    {
                        // The token must equal a listed type, and none of the six
                        // IsStandardStringClass* checks may report that type.
                        if (token == t && !ProgramTypes.Instance.IsStandardStringClassMethod(t) && !ProgramTypes.Instance.IsStandardStringClassProperty(t) && !ProgramTypes.Instance.IsStandardStringClassField(t) && !ProgramTypes.Instance.IsStandardStringClassInfo(t) && !ProgramTypes.Instance.IsStandardStringClassConstant(t) && !ProgramTypes.Instance.IsStandardStringClassType(t))
                        {
                            removeNamespace = true;
                            break;
                        }
                    }
                }
            }

            if (removeNamespace)
            {
                // Removes the name and its dot, turning "System.Text.StringBuilder" into
                // "StringBuilder".
                fileContent = fileContent.Remove(index, nameSpaceInfo.Name.Length + 1);
                updated = true;
            }
        }

        return updated;
    }

    /// <summary>
    /// Lists active namespaces in table order, then appends System.Linq if ImportLinq was called,
    /// whatever its own Active flag.
    /// </summary>
    public IReadOnlyList<string> NamespaceImports
    {
        get
        {
            List<string> namespaces = new List<string>();

            foreach (NamespaceInfo namespaceInfo in mNamespaceInfoList)
            {
                if (namespaceInfo.Active)
                    namespaces.Add(namespaceInfo.Name);
            }

            if (mLinqImported)
                namespaces.Add("System.Linq");

            return namespaces;
        }
    }

    private sealed class NamespaceInfo
    {
        /// <summary>
        /// Public mutable field, set to true by UpdateNamespaceInfo once a prefix is stripped.
        /// </summary>
        public bool Active;

        public string Name { get; }
        public bool IsSystem { get; }
        public List<string> Types { get; } = new List<string>();

        public NamespaceInfo(string name, IReadOnlyList<string> types)
        {
            Name = name;
            IsSystem = name == "System";

            foreach (string t in types)
            {
                if (!ProgramTypes.Instance.IsProgramType(t, 0))
                    Types.Add(t);
            }
        }
    }
}
