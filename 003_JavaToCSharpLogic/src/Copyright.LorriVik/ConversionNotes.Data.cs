using System.Collections.Generic;

public static partial class ConversionNotes
{
    public sealed class NoteData
    {
        public readonly string msg;
        public readonly NoteKind purpose;
        public readonly bool appendLinesNotConverted;

        public NoteData(string msg, NoteKind purpose, bool appendLinesNotConverted)
        {
            this.msg = msg;
            this.purpose = purpose;
            this.appendLinesNotConverted = appendLinesNotConverted;
        }
    }

    public static void Add(ConversionNote note) => Sharp_Conversion_Logic.Messages.Add_message(note);

    public static void _g1068(Dictionary<ConversionNote, NoteData> conversionNotes) => AddNote(conversionNotes);
}
