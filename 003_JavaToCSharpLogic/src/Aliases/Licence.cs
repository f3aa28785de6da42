// Edition, update and message names that stand for one class each.
global using NoticeText = Sharp_Conversion_Logic.EncodedStrings;
global using Warnings = ConversionNotes;
global using ConversionNoteKind = ConversionNote;
global using WarningMessages = ConversionNote;
