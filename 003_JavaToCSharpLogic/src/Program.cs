

/*
 * Tracks which imported packages and types a Java source refers to, and collects generic-type
 * details used later to rewrite the code text. AddImportedType fills importedPackages.
 * RegisterName then classifies each name as a package or a type, records it once in knownNames,
 * and through TryRegisterQualifiedType adds a _g703 entry to genericTypeInfos when that entry
 * reports _g709 or _g710. ApplyGenericTypeRules and ApplyGenericTypeCleanup later pass the code
 * string through every collected entry in insertion order. All of this state is static and shared,
 * so the Clear methods must run between unrelated inputs; StaticImportFlags separately records
 * which static imports of System, Math, Character and Thread a line declares.
 */
using TS_Conversion_Console;

namespace JavaToCSharpLogic
{
        internal static partial class ImportedTypes
        {
            /// <summary>
            /// Each entry edits the same code string in turn through the ref parameter, so an entry
            /// sees the changes made by the entries registered before it.
            /// </summary>
            public static void ApplyGenericTypeRules(ref string code, bool option)
            {
                for (int c = 0; c < genericTypeInfos.Count; c++)
                {
                    genericTypeInfos[c].Copyright_LorriVik_g711(ref code, option);
                }
            }

            /// <summary>
            /// Walks the entries in the same order as ApplyGenericTypeRules but runs the _g712 pass
            /// on each, again editing code in place.
            /// </summary>
            public static void ApplyGenericTypeCleanup(ref string code)
            {
                for (int c = 0; c < genericTypeInfos.Count; c++)
                {
                    genericTypeInfos[c]._g712(ref code);
                }
            }

            /// <summary>
            /// Find the generic type parameter names of the given type, if known
            /// </summary>
            private static System.Collections.Generic.List<string> GetGenericTypeParameterNames(string package, int argsCount, string typeName)
            {
                // Leaves out the leading dot when package is empty: package "" and typeName "Foo"
                // give "Foo", while package "a.b" gives "a.b.Foo".
                string lvQualifiedName = (package.Length > 0 ? package + "." : "") + typeName;

                // Looks the type up by name only, unlike the lookup in TryRegisterQualifiedType,
                // which also passes the argument count.
                EnumTypeInfo? entityData = Source.Convert.DeclarationRegistry._g2332._g1614(lvQualifiedName);
                if (entityData != null && entityData._g1475(out System.Collections.Generic.List<string>? genericTypeParameters))
                    return genericTypeParameters;

                // Null means no parameter names were found, either because the type is unknown or
                // because _g1475 reported false; callers pass this straight to the _g703
                // constructor.
                return null;
            }

            /// <summary>
            /// Record generic type information for the qualified type name and report whether the type is known
            /// </summary>
            public static bool TryRegisterQualifiedType(string name, out string importedPackage)
            {
                // Stays empty unless the name's prefix is an imported package, so the fallback
                // path below reports success with an empty package.
                importedPackage = "";

                // Splits name into the qualified part and the type-argument text; an empty
                // argsAndOffset is later counted as zero type arguments.
                _g1688.Copyright_LorriVik_g1731(name, out string qual, out string argsAndOffset);

                bool isImported = false;

                // Splits at the last dot: "java.util.List" gives package "java.util" and type name
                // "List"; a name with no dot skips straight to the fallback.
                int lastDotIndex = qual.LastIndexOf('.');
                if (lastDotIndex > -1)
                {
                    string importedFirst = qual.Substring(0, lastDotIndex);

                    // isImported is set as soon as the prefix is an imported package, even if the
                    // type is not listed there; that blocks the fallback below, so the method
                    // returns false while importedPackage still holds the prefix.
                    if (importedPackages.TryGetValue(importedFirst, out ImportedPackage? value))
                    {
                        isImported = true;
                        importedPackage = importedFirst;

                        string typeName = qual.Substring(lastDotIndex + 1);

                        if (value.ContainsType(typeName))
                        {
                            int argsCount = argsAndOffset.Length > 0 ? GenericTypeHelper.CountTypeArguments(argsAndOffset) : 0;

                            string qualifiedName = (importedFirst.Length > 0 ? importedFirst + "." : "") + typeName;

                            System.Collections.Generic.List<_g1482>? entityGenericTypeParameters;
                            // Unlike GetGenericTypeParameterNames, this lookup also uses the
                            // argument count.
                            EnumTypeInfo? entityData = Source.Convert.DeclarationRegistry._g2332._g1614(qualifiedName, argsCount);
                            if (entityData != null)
                                entityGenericTypeParameters = entityData.Copyright_LorriVik_g706;
                            else
                                entityGenericTypeParameters = null;

                            _g703 info = new _g703(typeName, argsAndOffset, entityGenericTypeParameters, GetGenericTypeParameterNames(importedFirst, argsCount, typeName), importedFirst);
                            // Only entries for which _g709 or _g710 is true are kept for the two
                            // Apply passes.
                            if (info._g709 || info._g710)
                                genericTypeInfos.Add(info);

                            // Reports success for any type listed in the package, whether or not
                            // an entry was kept.
                            return true;
                        }
                    }
                }

                // Fallback for names not found under an imported package; it is skipped when
                // _g1498 holds for qual and "System". The type is accepted if the registry knows
                // it with this argument count, or if it is a primitive name with no type
                // arguments.
                if (!isImported && !StringExtensions._g1498(qual, "System"))
                {
                    int argsCount = argsAndOffset.Length > 0 ? GenericTypeHelper.CountTypeArguments(argsAndOffset) : 0;

                    if (Source.Convert.DeclarationRegistry._g2332._g1615(qual, argsCount, out EnumTypeInfo? entityData) || (argsCount == 0 && JavaToCSharpLogic.DataTypeHelperClass.IsPrimitiveDataType(qual)))
                    {
                        System.Collections.Generic.List<_g1482>? entityGenericTypeParameters;
                        // The null test covers the primitive-name path, where no registry entry
                        // backs the match.
                        if (entityData != null)
                            entityGenericTypeParameters = entityData.Copyright_LorriVik_g706;
                        else
                            entityGenericTypeParameters = null;

                        // Entries found this way carry an empty package.
                        _g703 info = new _g703(qual, argsAndOffset, entityGenericTypeParameters, GetGenericTypeParameterNames("", argsCount, qual), "");
                        if (info._g709 || info._g710)
                            genericTypeInfos.Add(info);

                        return true;
                    }
                }

                return false;
            }

            /// <summary>
            /// Classifies a name and, unless skipTracking is set, records it in knownNames;
            /// alreadyKnown reports that tracking stopped because the name or its package was
            /// already there.
            /// </summary>
            private static void RegisterName(string name, bool skipTracking, out bool alreadyKnown, out bool isPackage, out bool isType, out string package)
            {
                alreadyKnown = false;

                // The package check runs first, so a name that is an imported package is never
                // tried as a type.
                isPackage = IsImportedPackage(name);

                if (isPackage)
                {
                    isType = false;
                    package = "";
                }
                else
                    isType = TryRegisterQualifiedType(name, out package);

                if (!skipTracking)
                {
                    if (isType)
                    {
                        // For types the package is the key: once "java.util.List" has stored
                        // "java.util" and itself, a later "java.util.Map" finds "java.util", sets
                        // alreadyKnown and is not added.
                        if (knownNames.Contains(package))
                        {
                            alreadyKnown = true;
                            return;
                        }

                        // An empty package from the fallback path is never stored, so those types
                        // are tracked by their own name only.
                        if (package.Length > 0)
                            knownNames.Add(package);

                        if (!knownNames.Contains(name))
                            knownNames.Add(name);
                    }
                    else
                    {
                        // Packages and unrecognized names are stored once, as given.
                        if (knownNames.Contains(name))
                        {
                            alreadyKnown = true;
                            return;
                        }

                        knownNames.Add(name);
                    }
                }
            }

            /// <summary>
            /// Both public overloads pass skipTracking as false, so they always update knownNames.
            /// </summary>
            public static void RegisterName(string name)
            {
                RegisterName(name, false, out _, out _, out _, out _);
            }

            public static void RegisterName(string name, out bool isType)
            {
                RegisterName(name, false, out _, out _, out isType, out _);
            }

            /// <summary>
            /// Resets per-input state but keeps importedPackages, which ClearImportedPackages
            /// resets on its own.
            /// </summary>
            public static void ClearKnownNames()
            {
                knownNames.Clear();
                genericTypeInfos.Clear();
            }

            public static void ClearImportedPackages()
            {
                importedPackages.Clear();
            }

            public static bool IsImportedPackage(string name)
            {
                return importedPackages.ContainsKey(name);
            }

            /// <summary>
            /// A null or empty package is ignored, so types without a package are never recorded
            /// here; TryAdd keeps the existing set when the package is already present.
            /// </summary>
            public static void AddImportedType(string package, string typeName)
            {
                if (package == null || package.Length == 0)
                    return;

                importedPackages.TryAdd(package, new ImportedPackage());
                importedPackages[package].AddType(typeName);
            }

            public static bool IsKnownName(string name)
            {
                return knownNames.Contains(name);
            }

            /// <summary>
            /// Exposes the live list in insertion order; it changes as further names are
            /// registered.
            /// </summary>
            public static System.Collections.Generic.IReadOnlyList<string> KnownNames
            {
                get { return knownNames; }
            }

            private static readonly System.Collections.Generic.Dictionary<string, ImportedPackage> importedPackages = new System.Collections.Generic.Dictionary<string, ImportedPackage>();
            /// <summary>
            /// The Contains checks in RegisterName keep this list free of duplicates while
            /// preserving order.
            /// </summary>
            private static readonly System.Collections.Generic.List<string> knownNames = new System.Collections.Generic.List<string>();
            private static readonly System.Collections.Generic.List<_g703> genericTypeInfos = new System.Collections.Generic.List<_g703>();

            /// <summary>
            /// Holds the set of type names imported from one package, keyed by package in
            /// importedPackages.
            /// </summary>
            private sealed class ImportedPackage
            {
                private readonly System.Collections.Generic.HashSet<string> typeNames = new System.Collections.Generic.HashSet<string>();

                public void AddType(string typeName)
                {
                    if (!typeNames.Contains(typeName))
                        typeNames.Add(typeName);
                }

                public bool ContainsType(string typeName)
                {
                    return typeNames.Contains(typeName);
                }
            }
        }

        /// <summary>
        /// Immutable pair of a name and a count, both set only by the constructor.
        /// </summary>
        internal sealed class NameAndCount
        {
            public string Name { get; }
            public int Count { get; }
            public NameAndCount(string name, int count)
            {
                Name = name;
                Count = count;
            }
        }

        internal sealed partial class StaticImportFlags
        {
            /// <summary>
            /// Each flag starts false and is only ever set to true, by TryRegisterStaticImport.
            /// </summary>
            public bool ImportsSystemAll { get; private set; }
            public bool ImportsSystemIn { get; private set; }
            public bool ImportsSystemOut { get; private set; }
            public bool ImportsSystemErr { get; private set; }
            public bool ImportsMathAll { get; private set; }
            public bool ImportsMathRandom { get; private set; }
            public bool ImportsCharacterAll { get; private set; }
            public bool ImportsThreadAll { get; private set; }

            /// <summary>
            /// Strips trailing semicolons, tests the line against each pattern in a fixed order,
            /// accepting either the java.lang form or the form with a leading space, and sets only
            /// the first flag that matches; returns false when none match.
            /// </summary>
            public bool TryRegisterStaticImport(string importLine)
            {
                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.System.*") || StringExtensions._g1500(importLine.TrimEnd(';'), " System.*"))
                {
                    ImportsSystemAll = true;
                    return true;
                }

                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.System.in") || StringExtensions._g1500(importLine.TrimEnd(';'), " System.in"))
                {
                    ImportsSystemIn = true;
                    return true;
                }

                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.System.out") || StringExtensions._g1500(importLine.TrimEnd(';'), " System.out"))
                {
                    ImportsSystemOut = true;
                    return true;
                }

                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.System.err") || StringExtensions._g1500(importLine.TrimEnd(';'), " System.err"))
                {
                    ImportsSystemErr = true;
                    return true;
                }

                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.Math.*") || StringExtensions._g1500(importLine.TrimEnd(';'), " Math.*"))
                {
                    ImportsMathAll = true;
                    return true;
                }

                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.Math.random") || StringExtensions._g1500(importLine.TrimEnd(';'), " Math.random"))
                {
                    ImportsMathRandom = true;
                    return true;
                }

                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.Character.*") || StringExtensions._g1500(importLine.TrimEnd(';'), " Character.*"))
                {
                    ImportsCharacterAll = true;
                    return true;
                }

                if (StringExtensions._g1500(importLine.TrimEnd(';'), "java.lang.Thread.*") || StringExtensions._g1500(importLine.TrimEnd(';'), " Thread.*"))
                {
                    ImportsThreadAll = true;
                    return true;
                }

                return false;
            }
        }
    }
