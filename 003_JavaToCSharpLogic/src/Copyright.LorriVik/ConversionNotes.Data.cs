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

    private static readonly Dictionary<ConversionNote, NoteData> notes = new Dictionary<ConversionNote, NoteData>();
    private static readonly List<ConversionNote> addedNotes = new List<ConversionNote>();

    public static void Add(ConversionNote note)
    {
        if (notes.ContainsKey(note) && !addedNotes.Contains(note))
        {
            addedNotes.Add(note);
        }
    }
}
