/*
 * Fills a caller-supplied dictionary with the message text, note kind and a flag for each Java
 * construct the converter reports on, keyed by its ConversionNote value. Messages that mention the
 * target language or the product are composed from Converter.TargetLanguageName and
 * AppCore.CurrentProductName when AddNote runs, so they show whatever those values are at that
 * moment.
 */
using System;
using System.Collections.Generic;

public static partial class ConversionNotes
{
    /// <summary>
    /// Uses Dictionary.Add, so the dictionary must not already hold any of these keys. Calling this
    /// twice on the same dictionary throws ArgumentException at the first duplicate, and the
    /// entries added before it stay in place.
    /// </summary>
    public static void AddNote(Dictionary<ConversionNote, ConversionNotes.NoteData> conversionNotes)
    {
        // Task notes come first: the eight entries from here through 'strictfp' pass true as the
        // third argument, and the three that follow pass false.
        conversionNotes.Add(ConversionNote.FlexibleConstructorBody, 
                            new ConversionNotes.NoteData(Converter.TargetLanguageName + " has no equivalent to Java 'flexible constructor bodies':", NoteKind.Task, true));
        conversionNotes.Add(ConversionNote.CasePatternVariable, new ConversionNotes.NoteData("The following 'case' pattern variable could not be converted:", NoteKind.Task, true));
        conversionNotes.Add(ConversionNote.InstanceOfOperatorPatternVariable, 
                            new ConversionNotes.NoteData("The following 'instanceof' pattern variable could not be converted:", NoteKind.Task, true));
        conversionNotes.Add(ConversionNote.ForLoopPatternVariable, 
                            new ConversionNotes.NoteData("The following 'for' loop pattern variable could not be converted:", NoteKind.Task, true));
        conversionNotes.Add(ConversionNote.SealedInterface, 
                            new ConversionNotes.NoteData("There is no " + Converter.TargetLanguageName + " equivalent to a Java 'sealed' interface:", NoteKind.Task, true));
        conversionNotes.Add(ConversionNote.NonSealedClass, 
                            new ConversionNotes.NoteData("There is no " + Converter.TargetLanguageName + " equivalent to a Java 'non-sealed' class:", NoteKind.Task, true));
        conversionNotes.Add(ConversionNote.GenericSuperConstraint, 
                            new ConversionNotes.NoteData("There is no " + Converter.TargetLanguageName + " equivalent to the Java 'super' constraint:", NoteKind.Task, true));
        conversionNotes.Add(ConversionNote.Strictfp, new ConversionNotes.NoteData("There is no equivalent to 'strictfp' in " + Converter.TargetLanguageName + ":", NoteKind.Task, true));
        // These three false-flag tasks name the product rather than the target language, because
        // they describe constructs this converter leaves unconverted.
        conversionNotes.Add(ConversionNote.TypesWithinEnumsAreNotConverted, 
                            new ConversionNotes.NoteData(AppCore.CurrentProductName + " does not convert types within enums:", NoteKind.Task, false));
        conversionNotes.Add(ConversionNote.AnonymousInnerClassCouldNotBeConverted, 
                            new ConversionNotes.NoteData("The following anonymous inner class could not be converted:", NoteKind.Task, false));
        conversionNotes.Add(ConversionNote.ThisUsedInAnonymousInnerClass, 
                            new ConversionNotes.NoteData("Use of 'this' in an anonymous inner class is not converted by " + AppCore.CurrentProductName + ":", NoteKind.Task, false));
        
        // The last two entries are warnings rather than tasks, and both pass true.
        conversionNotes.Add(ConversionNote.FinalCatchParameter, 
                            new ConversionNotes.NoteData("'final' catch parameters are not available in " + Converter.TargetLanguageName + ":", NoteKind.Warning, true));
        conversionNotes.Add(ConversionNote.OriginalVariableMarkedFinal, 
                            new ConversionNotes.NoteData("The original Java variable was marked 'final':", NoteKind.Warning, true));

    }
}
