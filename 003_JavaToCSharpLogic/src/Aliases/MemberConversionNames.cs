// Readable names for the type, declaration and member helpers that stand under other names.
global using EnumConversionHelper = IdentifierHelper;
global using AliasTools = IdentifierHelper;
global using JavaScopeUtilities = JavaTypeConversion;
global using AccessorPrefix = JMethodTypeEnum;
global using PropertyNaming = JMethodPropertyGetterSetterHelper;
global using SearchScope = _g158;
global using VariableDeclarationType = CorrespondenceSearch.MetadataType;
global using NamespaceUsage = JavaToCSharpLogic.UsingDirectives;
global using CustomMethodInvocationReplacer = MemberReplacements;
global using JavaMethodInvocation = MemberReferenceMatcher;
global using InvocationScope = _g158;
global using RunTimeType = Field.OriginKind;
global using ConversionResources = Keywords;
global using Packages = ConversionNote;
global using ProductNames = ProductDetails;
global using CodeOrigin = Field.OriginKind;
