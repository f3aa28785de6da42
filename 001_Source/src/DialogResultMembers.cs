namespace Dorbevo
{
// Each dialog's result under the one name that winFindInOptionDialogs reads (IDialogResultWindow._g2693).
partial class winFileEncoding { public DialogResult _g2693 => DorbevoDialogResult; }
partial class winWhiteSpaceFormatting { public DialogResult _g2693 => DialogResult; }
partial class winTypeAndMemberReplacements { public DialogResult _g2693 => DialogResult; }
partial class winTypeReplacement { public DialogResult _g2693 => DialogResult; }
partial class winCustomStringReplacementItem { public DialogResult _g2693 => DialogResult; }
partial class winRegDetails { public DialogResult _g2693 => _RegDetailsResult; }
partial class winCustomStringReplacements { public DialogResult _g2693 => OKOrCancel; }
partial class winJavaToDotNetOptions { public DialogResult _g2693 => Result; }
partial class winDiagnostics { public DialogResult _g2693 => DialogResult; }
partial class winSimpleStringList { public DialogResult _g2693 => DialogOutcome; }
partial class winMiscOptions { public DialogResult _g2693 => DialogResult; }
partial class winMessageActivation : IDialogResultWindow { public DialogResult _g2693 => DialogResult; }
}
