/*
 * Registers the text of every conversion note this converter can raise, and the global alias lets
 * the rest of the project reach it as MessageInitializer. AddMessages fills a caller-owned
 * dictionary keyed by ConversionNote with a NoteData holding message text, a NoteKind and a
 * boolean flag. It first hands the same dictionary to two other registration routines, then adds
 * its own entries. Initialize simply forwards to AddMessages. Because Dictionary.Add throws on a
 * duplicate key, filling the same dictionary twice, or overlapping a key added by the delegated
 * routines, raises an ArgumentException.
 */
global using MessageInitializer = JavaConversionMessages;
internal static partial class JavaConversionMessages
{
	/// <summary>
	/// Mutates the dictionary in place and returns nothing. Each key used here must be absent
	/// beforehand, because an Add on a duplicate key throws and leaves the entries added before it
	/// in place.
	/// </summary>
	public static void AddMessages(System.Collections.Generic.Dictionary<ConversionNote, ConversionNotes.NoteData> messages)
	{
		// The two delegated registrations run first with the same dictionary. If either already
		// added one of the keys below, the matching Add here is the call that throws.
		Sharp_Conversion_Logic.Messages._g1228(messages);
		ConversionNotes._g1068(messages);
		// This is the note ConvertElementTypeToAttributeTarget passes to _g1242, together with the
		// unmatched element text; like every text here it ends with a colon.
		messages.Add(ConversionNote.NoAttributeTargetInDotNet, new ConversionNotes.NoteData("There is no attribute target in .NET corresponding to ...:", NoteKind.Task, true));
		// The product name is concatenated when AddMessages runs, so the stored text keeps the
		// value CurrentProductName had at that moment even if it changes later.
		messages.Add(ConversionNote.EnumMemberValueSpecificClassBody, new ConversionNotes.NoteData("Enum value-specific class bodies are not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		messages.Add(ConversionNote.EnumMemberLambdaInConstructorCall, new ConversionNotes.NoteData("Enum value constructions containing lambdas are not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		// Entries are split among three NoteKind values, Task, Note and Warning. This one is a
		// Note even though the static initializer is still converted to a static constructor.
		messages.Add(ConversionNote.StaticInitializerButNoClass, new ConversionNotes.NoteData("This static initializer block is converted to a static constructor, but there is no current class:", NoteKind.Note, false));
		messages.Add(ConversionNote.RecordCompactConstructor, new ConversionNotes.NoteData("The following record 'compact constructor' is not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		messages.Add(ConversionNote.MembersCannotBeNamedSameAsEnclosingType, new ConversionNotes.NoteData("Members cannot have the same name as their enclosing type:", NoteKind.Note, false));
		messages.Add(ConversionNote.FieldNameConflictsWithMethodName, new ConversionNotes.NoteData("Field name conflicts with a method name of the current type:", NoteKind.Note, false));
		messages.Add(ConversionNote.MethodNameConflictsWithOtherMethodName, new ConversionNotes.NoteData("Method name conflics with another method's changed name:", NoteKind.Note, false));
		// Warning kind with the flag true. That pairing is shared only with
		// ConstructorOutsideOfClass, ListEqualsNotIdenticalToSequenceEqual, WildcardGenerics and
		// MethodThrowsClause.
		messages.Add(ConversionNote.FinalParameter, new ConversionNotes.NoteData("'final' parameters are ignored unless the option to convert to C# 7.2 'in' parameters is selected:", NoteKind.Warning, true));
		messages.Add(ConversionNote.SwitchExpressionNotConverted, new ConversionNotes.NoteData("The following 'switch expression' cannot be converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		// The three interface-method entries differ only in the words default, private and static.
		// Each has its own key, so each case can be reported separately.
		messages.Add(ConversionNote.NoEquivalentToInterfaceDefaultMethods, new ConversionNotes.NoteData("There is no equivalent in C# to Java default interface methods unless the C# 2019 extended interface option is selected:", NoteKind.Task, false));
		messages.Add(ConversionNote.NoEquivalentToInterfacePrivateMethods, new ConversionNotes.NoteData("There is no equivalent in C# to Java private interface methods unless the C# 2019 extended interface option is selected:", NoteKind.Task, false));
		messages.Add(ConversionNote.NoEquivalentToInterfaceStaticMethods, new ConversionNotes.NoteData("There is no equivalent in C# to Java static interface methods unless the C# 2019 extended interface option is selected:", NoteKind.Task, false));
		messages.Add(ConversionNote.ConstructorOutsideOfClass, new ConversionNotes.NoteData("The following constructor is declared outside of its associated class:", NoteKind.Warning, true));
		messages.Add(ConversionNote.ReplaceUnknownWithAppropriateDLLName, new ConversionNotes.NoteData("Replace 'unknown' with the appropriate dll name:", NoteKind.Task, false));
		messages.Add(ConversionNote.JavaImportStaticCouldNotBeConverted, new ConversionNotes.NoteData("This Java 'import static' statement cannot be converted to C#:", NoteKind.Task, false));
		messages.Add(ConversionNote.LocalClass, new ConversionNotes.NoteData("Local classes are not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		messages.Add(ConversionNote.LocalRecord, new ConversionNotes.NoteData("Local records are not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		messages.Add(ConversionNote.LibraryIsSpecifiedInDllImportAttribute, new ConversionNotes.NoteData("The library is specified in the 'DllImport' attribute for C#:", NoteKind.Task, false));
		messages.Add(ConversionNote.BaseClassFinalizer, new ConversionNotes.NoteData("The base class finalizer method is automatically called in C#:", NoteKind.Note, false));
		messages.Add(ConversionNote.IteratorContext, new ConversionNotes.NoteData("Java iterators are only converted within the context of 'while' and 'for' loops:", NoteKind.Task, false));
		messages.Add(ConversionNote.MethodReferenceConstructorSyntax, new ConversionNotes.NoteData("Method reference constructor syntax is not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		messages.Add(ConversionNote.MethodReferenceArbitraryObjectSyntax, new ConversionNotes.NoteData("Method reference arbitrary object instance method syntax is not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		// The helper class name is read from Rectangular_Array_Methods while AddMessages runs and
		// spliced between quotes, so the text names whatever that member holds at that time; this
		// is the only Note entry with the flag true.
		messages.Add(ConversionNote.RectangularArrayInitialization, new ConversionNotes.NoteData("The following call to the '" + Rectangular_Array_Methods.Copyright_LorriVik_g1076 + "' helper class reproduces the rectangular array initialization that is automatic in Java:", NoteKind.Note, true));
		messages.Add(ConversionNote.WildcardGenericsInConstructorParameters, new ConversionNotes.NoteData("Wildcard generics in constructor parameters are not converted. Move the generic type parameter and constraint to the class header:", NoteKind.Task, true));
		messages.Add(ConversionNote.WildcardGenericsInConstructorParametersSimplified, new ConversionNotes.NoteData("Wildcard generics in method parameters are not converted:", NoteKind.Task, true));
		// The three enum entries share a closing clause about the option that converts complex
		// enums to classes. All three are Task notes with the flag false.
		messages.Add(ConversionNote.EnumField, new ConversionNotes.NoteData("Enum fields are not converted by " + AppCore.CurrentProductName + " unless you choose the option to convert complex enums to classes:", NoteKind.Task, false));
		messages.Add(ConversionNote.EnumMethod, new ConversionNotes.NoteData("Enum methods are not converted by " + AppCore.CurrentProductName + " unless you choose the option to convert complex enums to classes:", NoteKind.Task, false));
		messages.Add(ConversionNote.NonOrdinalEnumValueConstruction, new ConversionNotes.NoteData("Non-ordinal enum value constructions are not converted by " + AppCore.CurrentProductName + " unless you choose the option to convert complex enums to classes:", NoteKind.Task, false));
		messages.Add(ConversionNote.CannotDetermineWhichOverloadOfRemoveMethodIsUsed, new ConversionNotes.NoteData("The overload of the 'remove' method cannot be determined:", NoteKind.Task, false));
		messages.Add(ConversionNote.JavaStreamCollectors, new ConversionNotes.NoteData("Most Java stream collectors are not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
		messages.Add(ConversionNote.MultiCatch, new ConversionNotes.NoteData("The following Java 'multi-catch' could not be converted to a C# exception filter:", NoteKind.Task, false));
		messages.Add(ConversionNote.ListEqualsNotIdenticalToSequenceEqual, new ConversionNotes.NoteData("LINQ 'SequenceEqual' is not always identical to Java AbstractList 'equals':", NoteKind.Warning, true));
		messages.Add(ConversionNote.WildcardGenerics, new ConversionNotes.NoteData("Java wildcard generics have no direct equivalent in C#:", NoteKind.Warning, true));
		messages.Add(ConversionNote.MostJavaAnnotationsWillNotHaveDirectEquivalents, new ConversionNotes.NoteData("Most Java annotations will not have direct .NET equivalent attributes:", NoteKind.Task, true));
		// Two separate keys cover Java getName and getCanonicalName, since both are compared
		// against the same .NET Type.FullName property.
		messages.Add(ConversionNote.TypeFullNameNotEquivalentToJavaClassName, new ConversionNotes.NoteData("The .NET Type.FullName property will not always yield results identical to the Java Class.getName method:", NoteKind.Warning, false));
		messages.Add(ConversionNote.TypeFullNameNotEquivalentToJavaClassCanonicalName, new ConversionNotes.NoteData("The .NET Type.FullName property will not always yield results identical to the Java Class.getCanonicalName method:", NoteKind.Warning, false));
		messages.Add(ConversionNote.EnumeratorsInDotNetDontAllowAlteringCollection, new ConversionNotes.NoteData("Unlike Java's ListIterator, enumerators in .NET do not allow altering the collection:", NoteKind.Warning, false));
		messages.Add(ConversionNote.JavaFormatSpecifierCannotBeConverted, new ConversionNotes.NoteData("The following line has a Java format specifier which cannot be directly translated to .NET:", NoteKind.Task, false));
		// Task kind with the flag true. That pairing is shared only with
		// NoAttributeTargetInDotNet, WildcardGenericsInConstructorParameters,
		// WildcardGenericsInConstructorParametersSimplified and
		// MostJavaAnnotationsWillNotHaveDirectEquivalents.
		messages.Add(ConversionNote.DotNetDoesNotAllowSettingFormatSpecifierMaximumStringWidth, new ConversionNotes.NoteData(".NET does not allow setting maximum string width in format specifiers:", NoteKind.Task, true));
		messages.Add(ConversionNote.NoDoNetStringBuilderReverse, new ConversionNotes.NoteData("There is no .NET StringBuilder equivalent to the Java 'reverse' method:", NoteKind.Task, false));
		messages.Add(ConversionNote.NoDoNetLinkedListRemoveMethod, new ConversionNotes.NoteData("There is no .NET LinkedList equivalent to the Java 'remove' method:", NoteKind.Task, false));
		messages.Add(ConversionNote.NoDoNetLinkedListTwoParameterAddMethod, new ConversionNotes.NoteData("There is no .NET LinkedList equivalent to the 2-parameter Java 'add' method:", NoteKind.Task, false));
		messages.Add(ConversionNote.StackIndexing, new ConversionNotes.NoteData("There is no direct .NET Stack equivalent to Java Stack methods based on internal indexing:", NoteKind.Task, false));
		messages.Add(ConversionNote.NoDoNetDictionaryContainsValueMethod, new ConversionNotes.NoteData("There is no .NET Dictionary equivalent to the Java ConcurrentHashMap 'containsValue' method:", NoteKind.Task, false));
		messages.Add(ConversionNote.IteratorRemove, new ConversionNotes.NoteData(".NET enumerators are read-only:", NoteKind.Task, false));
		// Last key added. An exception on any earlier Add stops the method before this entry and
		// leaves the dictionary only partly filled.
		messages.Add(ConversionNote.MethodThrowsClause, new ConversionNotes.NoteData("Method 'throws' clauses are not available in C#:", NoteKind.Warning, true));
	}

	// MessageInitializer.Initialize: every message and note text
	internal static void Initialize(System.Collections.Generic.Dictionary<ConversionNote, ConversionNotes.NoteData> messages) => AddMessages(messages);
}
