global using CodeConverterType = ConverterProduct;
global using Severity = NoteKind;
global using CommentType = NoteKind;
global using Message = ConversionNote;
global using MsgInfo = ConversionNotes.NoteData;
