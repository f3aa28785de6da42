/*
 * Keeps a single stack of type scopes during conversion, reached through the static Instance.
 * EnterScope pushes a ScopeEntry for each new type. The Current properties read flags and lists
 * from the top entry, returning false or null when the stack is empty. The overridden base method
 * forwards only while a scope exists. It then may reload the top entry's type inferences and
 * function arguments from the declaration registry, which otherwise stay null.
 */
using System.Collections.Generic;

internal sealed partial class VariableScopeTracker : _g1439
{
    private VariableScopeTracker()
    {
    }
    public void EnterScope(string typeName, IReadOnlyList<string> relatedNames, IReadOnlyDictionary<string, List<string>> typeMap, _g160 context, bool isInterface, bool isStatic, bool isGeneric, HashSet<_g424> unconvertedTypes)
    {
        // If the same type name is already on top, the call returns early, so entering the same
        // type twice in a row neither pushes a second entry nor re-runs the two follow-up calls.
        if (_g1392.Count > 0 && _g1392.Peek()._g704 == typeName)
        {
            return;
        }
        VariableScopeTracker.ScopeEntry variableTranslator = new VariableScopeTracker.ScopeEntry(typeName, relatedNames, context, isInterface, isStatic, isGeneric, unconvertedTypes, typeMap);
        _g1392.Push(variableTranslator);
        // These two base calls run only after the push, so they see the new entry on top.
        _g1428();
        _g1435();
    }
    public bool CurrentIsStatic
    {
        get
        {
            // With an empty stack this returns false instead of reading from the stack.
            return _g1392.Count > 0 && ((ScopeEntry)_g1392.Peek()).IsStatic;
        }
    }
    public bool CurrentIsInterface
    {
        get
        {
            return _g1392.Count > 0 && ((ScopeEntry)_g1392.Peek()).IsInterface;
        }
    }
    public override void Copyright_LorriVik_g1446(string _p0, string Copyright_LorriVik_p1)
    {
        // With no scope entered, the call is ignored and the base implementation is not reached.
        if (_g1392.Count > 0)
        {
            base.Copyright_LorriVik_g1446(_p0, Copyright_LorriVik_p1);
            // The top entry's inferences are refreshed only while _g1394 is false.
            if (!_g1394)
            {
                ((ScopeEntry)_g1392.Peek()).RefreshFromBaseType();
            }
        }
    }
    public IReadOnlyList<GenericTypeInfo> CurrentFunctionArguments
    {
        get
        {
            if (_g1392.Count > 0)
            {
                return ((ScopeEntry)_g1392.Peek()).FunctionArguments;
            }
            // A null result means no scope is open, which is different from an open scope with an
            // empty list.
            return null;
        }
    }
    public IReadOnlyList<NestedTypeInfo> CurrentTypeInferences
    {
        get
        {
            if (_g1392.Count > 0)
            {
                return ((ScopeEntry)_g1392.Peek()).TypeInferences;
            }
            return null;
        }
    }
    public IReadOnlyList<_g757> CurrentUnconvertedTypes
    {
        get
        {
            if (_g1392.Count > 0)
            {
                return ((ScopeEntry)_g1392.Peek()).UnconvertedTypes;
            }
            return null;
        }
    }
    public HashSet<_g162> CurrentVisibilityScopes
    {
        get
        {
            if (_g1392.Count > 0)
            {
                return ((ScopeEntry)_g1392.Peek()).VisibilityScopes;
            }
            return null;
        }
    }
    public bool CurrentIsGeneric
    {
        get
        {
            return _g1392.Count > 0 && ((ScopeEntry)_g1392.Peek()).IsGeneric;
        }
    }
    public IReadOnlyList<Copyright_LorriVik_g1176> CurrentDataTypes
    {
        get
        {
            if (_g1392.Count > 0)
            {
                return ((ScopeEntry)_g1392.Peek()).DataTypes;
            }
            return null;
        }
    }
    /// <summary>
    /// Requires at least one entered scope, since it reads the top entry with no count check; the
    /// incoming items are appended to that entry's list, which other calls can extend further.
    /// </summary>
    public void AddDataTypes(IReadOnlyList<Copyright_LorriVik_g1176> dataTypes)
    {
        ((ScopeEntry)_g1392.Peek()).DataTypes.AddRange(dataTypes);
    }
    public bool IsNestedNonStatic
    {
        get
        {
            // In effect, this is true only with two or more scopes and a non-static top entry; for
            // example, a count of 2 with a non-static top gives true, and a count of 1 always
            // gives false.
            return (_g1392.Count <= 0 || !CurrentIsStatic) && _g1392.Count > 1;
        }
    }
    /// <summary>
    /// The constructor is private, so this is the only instance, and all callers share one stack.
    /// </summary>
    public static VariableScopeTracker Instance { get; } = new VariableScopeTracker();
    private sealed class ScopeEntry : _g1439.Copyright_LorriVik_g1441
    {
        public bool IsInterface { get; }
        public bool IsStatic { get; }
        public bool IsGeneric { get; }
        public IReadOnlyList<_g757> UnconvertedTypes { get; }
        public IReadOnlyList<GenericTypeInfo> FunctionArguments { get; private set; }
        public IReadOnlyList<NestedTypeInfo> TypeInferences { get; private set; }
        public List<Copyright_LorriVik_g1176> DataTypes { get; } = new List<Copyright_LorriVik_g1176>();
        public HashSet<_g162> VisibilityScopes { get; } = new HashSet<_g162>();
        /// <summary>
        /// Each unconverted type becomes a _g757 built from its _g427 and _g429 values. The
        /// visibility scopes for all of them are merged into one set, so a scope shared by several
        /// types is stored once.
        /// </summary>
        public ScopeEntry(string typeName, IReadOnlyList<string> relatedNames, _g160 context, bool isInterface, bool isStatic, bool isGeneric, HashSet<_g424> unconvertedTypes, IReadOnlyDictionary<string, List<string>> typeMap) : base(typeName, relatedNames, context, typeMap)
        {
            IsInterface = isInterface;
            IsStatic = isStatic;
            IsGeneric = isGeneric;
            List<_g757> unconvertedMappedTypes = new List<_g757>();
            foreach (_g424 currentUnconvertedType in unconvertedTypes)
            {
                unconvertedMappedTypes.Add(new _g757(currentUnconvertedType._g427, currentUnconvertedType._g429));
                foreach (_g162 currentVisibilityScope in JavaLibraryConversion._g220(currentUnconvertedType._g427))
                {
                    VisibilityScopes.Add(currentVisibilityScope);
                }
            }
            UnconvertedTypes = unconvertedMappedTypes;
        }
        /// <summary>
        /// Skipped when the base name _g427 is empty; until a successful call, TypeInferences and
        /// FunctionArguments remain null.
        /// </summary>
        public void RefreshFromBaseType()
        {
            if (_g427.Length > 0)
            {
                TypeInferences = Source.Convert.DeclarationRegistry._g2332._g1085(_g427);
                FunctionArguments = Source.Convert.DeclarationRegistry._g2332._g1084(_g427);
            }
        }
    }
}
