global using MessageInitializer = JavaConversionMessages;
internal static partial class JavaConversionMessages
{
	public static void AddMessages(System.Collections.Generic.Dictionary<Copyright_LorriVik_g431, _g432> messages)
	{
		_g1220._g1228(messages);
		_g1067._g1068(messages);
		messages.Add(Copyright_LorriVik_g431.NoAttributeTargetInDotNet, new _g432("There is no attribute target in .NET corresponding to ...:", _g1219.Task, true));
		messages.Add(Copyright_LorriVik_g431.EnumMemberValueSpecificClassBody, new _g432("Enum value-specific class bodies are not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.EnumMemberLambdaInConstructorCall, new _g432("Enum value constructions containing lambdas are not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.StaticInitializerButNoClass, new _g432("This static initializer block is converted to a static constructor, but there is no current class:", _g1219.Note, false));
		messages.Add(Copyright_LorriVik_g431.RecordCompactConstructor, new _g432("The following record 'compact constructor' is not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.MembersCannotBeNamedSameAsEnclosingType, new _g432("Members cannot have the same name as their enclosing type:", _g1219.Note, false));
		messages.Add(Copyright_LorriVik_g431.FieldNameConflictsWithMethodName, new _g432("Field name conflicts with a method name of the current type:", _g1219.Note, false));
		messages.Add(Copyright_LorriVik_g431.MethodNameConflictsWithOtherMethodName, new _g432("Method name conflics with another method's changed name:", _g1219.Note, false));
		messages.Add(Copyright_LorriVik_g431.FinalParameter, new _g432("'final' parameters are ignored unless the option to convert to C# 7.2 'in' parameters is selected:", _g1219.Warning, true));
		messages.Add(Copyright_LorriVik_g431.SwitchExpressionNotConverted, new _g432("The following 'switch expression' cannot be converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.NoEquivalentToInterfaceDefaultMethods, new _g432("There is no equivalent in C# to Java default interface methods unless the C# 2019 extended interface option is selected:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.NoEquivalentToInterfacePrivateMethods, new _g432("There is no equivalent in C# to Java private interface methods unless the C# 2019 extended interface option is selected:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.NoEquivalentToInterfaceStaticMethods, new _g432("There is no equivalent in C# to Java static interface methods unless the C# 2019 extended interface option is selected:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.ConstructorOutsideOfClass, new _g432("The following constructor is declared outside of its associated class:", _g1219.Warning, true));
		messages.Add(Copyright_LorriVik_g431.ReplaceUnknownWithAppropriateDLLName, new _g432("Replace 'unknown' with the appropriate dll name:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.JavaImportStaticCouldNotBeConverted, new _g432("This Java 'import static' statement cannot be converted to C#:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.LocalClass, new _g432("Local classes are not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.LocalRecord, new _g432("Local records are not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.LibraryIsSpecifiedInDllImportAttribute, new _g432("The library is specified in the 'DllImport' attribute for C#:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.BaseClassFinalizer, new _g432("The base class finalizer method is automatically called in C#:", _g1219.Note, false));
		messages.Add(Copyright_LorriVik_g431.IteratorContext, new _g432("Java iterators are only converted within the context of 'while' and 'for' loops:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.MethodReferenceConstructorSyntax, new _g432("Method reference constructor syntax is not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.MethodReferenceArbitraryObjectSyntax, new _g432("Method reference arbitrary object instance method syntax is not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.RectangularArrayInitialization, new _g432("The following call to the '" + _g1069.Copyright_LorriVik_g1076 + "' helper class reproduces the rectangular array initialization that is automatic in Java:", _g1219.Note, true));
		messages.Add(Copyright_LorriVik_g431.WildcardGenericsInConstructorParameters, new _g432("Wildcard generics in constructor parameters are not converted. Move the generic type parameter and constraint to the class header:", _g1219.Task, true));
		messages.Add(Copyright_LorriVik_g431.WildcardGenericsInConstructorParametersSimplified, new _g432("Wildcard generics in method parameters are not converted:", _g1219.Task, true));
		messages.Add(Copyright_LorriVik_g431.EnumField, new _g432("Enum fields are not converted by " + AppCore.CurrentProductName + " unless you choose the option to convert complex enums to classes:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.EnumMethod, new _g432("Enum methods are not converted by " + AppCore.CurrentProductName + " unless you choose the option to convert complex enums to classes:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.NonOrdinalEnumValueConstruction, new _g432("Non-ordinal enum value constructions are not converted by " + AppCore.CurrentProductName + " unless you choose the option to convert complex enums to classes:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.CannotDetermineWhichOverloadOfRemoveMethodIsUsed, new _g432("The overload of the 'remove' method cannot be determined:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.JavaStreamCollectors, new _g432("Most Java stream collectors are not converted by " + AppCore.CurrentProductName + ":", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.MultiCatch, new _g432("The following Java 'multi-catch' could not be converted to a C# exception filter:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.ListEqualsNotIdenticalToSequenceEqual, new _g432("LINQ 'SequenceEqual' is not always identical to Java AbstractList 'equals':", _g1219.Warning, true));
		messages.Add(Copyright_LorriVik_g431.WildcardGenerics, new _g432("Java wildcard generics have no direct equivalent in C#:", _g1219.Warning, true));
		messages.Add(Copyright_LorriVik_g431.MostJavaAnnotationsWillNotHaveDirectEquivalents, new _g432("Most Java annotations will not have direct .NET equivalent attributes:", _g1219.Task, true));
		messages.Add(Copyright_LorriVik_g431.TypeFullNameNotEquivalentToJavaClassName, new _g432("The .NET Type.FullName property will not always yield results identical to the Java Class.getName method:", _g1219.Warning, false));
		messages.Add(Copyright_LorriVik_g431.TypeFullNameNotEquivalentToJavaClassCanonicalName, new _g432("The .NET Type.FullName property will not always yield results identical to the Java Class.getCanonicalName method:", _g1219.Warning, false));
		messages.Add(Copyright_LorriVik_g431.EnumeratorsInDotNetDontAllowAlteringCollection, new _g432("Unlike Java's ListIterator, enumerators in .NET do not allow altering the collection:", _g1219.Warning, false));
		messages.Add(Copyright_LorriVik_g431.JavaFormatSpecifierCannotBeConverted, new _g432("The following line has a Java format specifier which cannot be directly translated to .NET:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth, new _g432(".NET does not allow setting maximum string width in format specifiers:", _g1219.Task, true));
		messages.Add(Copyright_LorriVik_g431.NoDoNetStringBuilderReverse, new _g432("There is no .NET StringBuilder equivalent to the Java 'reverse' method:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.NoDoNetLinkedListRemoveMethod, new _g432("There is no .NET LinkedList equivalent to the Java 'remove' method:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.NoDoNetLinkedListTwoParameterAddMethod, new _g432("There is no .NET LinkedList equivalent to the 2-parameter Java 'add' method:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.StackIndexing, new _g432("There is no direct .NET Stack equivalent to Java Stack methods based on internal indexing:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.NoDoNetDictionaryContainsValueMethod, new _g432("There is no .NET Dictionary equivalent to the Java ConcurrentHashMap 'containsValue' method:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.IteratorRemove, new _g432(".NET enumerators are read-only:", _g1219.Task, false));
		messages.Add(Copyright_LorriVik_g431.MethodThrowsClause, new _g432("Method 'throws' clauses are not available in C#:", _g1219.Warning, true));
	}

	// MessageInitializer.Initialize: every message and note text
	internal static void Initialize(System.Collections.Generic.Dictionary<Copyright_LorriVik_g431, _g432> messages) => AddMessages(messages);
}
