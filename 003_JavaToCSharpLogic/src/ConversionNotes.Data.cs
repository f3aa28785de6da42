/*
 * Bundles a note's text, kind and line flag in NoteData and passes notes on: Add hands a single
 * ConversionNote to Sharp_Conversion_Logic.Messages, and _g1068 hands a whole dictionary of notes
 * and their data to AddNote.
 */
using System.Collections.Generic;

public static partial class ConversionNotes
{
    public sealed class NoteData
    {
        /// <summary>
        /// This field is private, so callers see the text only through msg, which builds a new
        /// Comment on every read.
        /// </summary>
        private readonly string text;
        public readonly NoteKind purpose;
        // the text as displayed: the kind's prefix (NOTE/WARNING/TASK header of the options) before it
        public string msg => new Comment(text, purpose, false).DisplayString;
        public readonly bool appendLinesNotConverted;

        public NoteData(string msg, NoteKind purpose, bool appendLinesNotConverted)
        {
            this.text = msg;
            this.purpose = purpose;
            this.appendLinesNotConverted = appendLinesNotConverted;
        }
    }

    public static void Add(ConversionNote note) => Sharp_Conversion_Logic.Messages.Add_message(note);

    public static void _g1068(Dictionary<ConversionNote, NoteData> conversionNotes) => AddNote(conversionNotes);
}
