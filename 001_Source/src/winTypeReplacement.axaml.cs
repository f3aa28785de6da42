/*
 * A modal dialog for entering one type-replacement rule: an original fully qualified type name
 * and, optionally, a replacement type name. The three-argument constructor fills the fields from
 * the rule being edited and receives the dictionary of existing rules, which is used only to
 * detect duplicates. cmdOK_Click trims and normalizes both names and checks for empty input,
 * duplicates, generic syntax that does not match the source or target language, and misplaced '?'
 * wildcards. Only when every check passes does it copy the names into NewOriginalType and
 * NewReplacementType, set DialogResult to OK and close. Callers should read those properties only
 * when DialogResult is OK.
 */
#region

using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Avalonia.Controls;
using Avalonia.Interactivity;

#endregion

namespace Dorbevo;

internal partial class winTypeReplacement : Window, IResultDialog
{
    /// <summary>
    /// Existing rules keyed by original type name, used by cmdOK_Click to reject a name that is
    /// already taken. Only the three-argument constructor assigns it.
    /// </summary>
    private readonly Dictionary<string, string> _clonedTypesWithReplacements;

    /// <summary>
    /// Starts as Cancel, so closing through cmdCancel or the window frame reports cancellation.
    /// Only a fully validated OK click changes it.
    /// </summary>
    public DialogResult DialogResult { get; private set; } = DialogResult.Cancel;

    /// <summary>
    /// The original name the dialog was opened with, so that saving an entry again under its own
    /// unchanged name is not reported as a duplicate.
    /// </summary>
    private readonly string _oldOriginalType = "";

    /// <summary>
    /// These stay empty until validation succeeds and are then exposed through the read-only
    /// properties below.
    /// </summary>
    private string _newOriginalType = "";
    private string _newReplacementType = "";

    public winTypeReplacement()
    {
        InitializeComponent();
    }

    /// <summary>
    /// Chains to this() so the controls exist before they are filled. The checkbox is ticked
    /// exactly when a non-empty replacement name was passed in.
    /// </summary>
    public winTypeReplacement(string oldOriginalType, string oldReplacementType,
        Dictionary<string, string> clonedTypesWithReplacements) : this()
    {
        _oldOriginalType = oldOriginalType;
        _clonedTypesWithReplacements = clonedTypesWithReplacements;

        txtOriginalType.Text = oldOriginalType;
        txtOriginalType.SelectionStart = 0; // without this, sometimes the end of the text is displayed in this control
        if (oldReplacementType.Length > 0)
        {
            chkReplaceTypeName.IsChecked = true;
            txtReplacementType.Text = oldReplacementType;
        }
        else
        {
            chkReplaceTypeName.IsChecked = false;
        }

        // Called directly so the replacement field's enabled state matches the checkbox whether or
        // not setting IsChecked raised the change event.
        EnableReplacementType();
    }

    protected override void OnOpened(EventArgs e)
    {
        base.OnOpened(e);

        txtOriginalType.Focus();
    }

    public async void cmdHelp_Click(object sender, RoutedEventArgs e)
    {
        await new winHelp(Title, TypeReplacementLogic.TypeReplacementHelpMessage).ShowDialog(this);
    }

    public string NewOriginalType => _newOriginalType;

    public string NewReplacementType => _newReplacementType;

    private void cmdCancel_Click(object sender, RoutedEventArgs e)
    {
        Close();
    }

    private void chkReplaceTypeName_CheckedChanged(object sender, RoutedEventArgs e)
    {
        EnableReplacementType();
    }

    /// <summary>
    /// IsChecked is a nullable bool and is read with '!' as if it were never null. Unchecking also
    /// clears the replacement text, so a hidden stale value is never returned: it reaches
    /// cmdOK_Click as an empty string.
    /// </summary>
    private void EnableReplacementType()
    {
        lblReplacementType.IsEnabled = chkReplaceTypeName.IsChecked!.Value;
        lblReplacementType.FontWeight = chkReplaceTypeName.IsChecked.Value
            ? Avalonia.Media.FontWeight.Normal
            : Avalonia.Media.FontWeight.Light;

        if (chkReplaceTypeName.IsChecked.Value)
        {
            txtReplacementType.IsEnabled = true;
        }
        else
        {
            txtReplacementType.IsEnabled = false;
            txtReplacementType.Text = "";
        }
    }

    private async void cmdOK_Click(object sender, RoutedEventArgs e)
    {
        // Trimming means input made only of whitespace counts as empty in the checks below.
        var originalType = txtOriginalType.Text.Trim();
        var replacementType = txtReplacementType.Text.Trim();

        if (originalType.Length == 0)
        {
            await MessageBoxHelper.DisplayMessageBox(this, "Enter an original fully qualified type name.");
            txtOriginalType.Focus();
        }
        else if (chkReplaceTypeName.IsChecked!.Value && replacementType.Length == 0)
        {
            await MessageBoxHelper.DisplayMessageBox(this, "Enter a replacement type name.");
            txtReplacementType.Focus();
        }
        else
        {
            // Runs before the duplicate lookup, so the dictionary is searched with the same form
            // of the name that is finally stored.
            TypeReplacementLogic.RemoveTempAsNewLines(ref originalType, ref replacementType);

            var hasClonedType = _clonedTypesWithReplacements!.ContainsKey(originalType);
            // A matching key is allowed only when it is the entry being edited. For example,
            // reopening "System.Int32" and saving it unchanged passes.
            if (hasClonedType && originalType != _oldOriginalType)
            {
                await MessageBoxHelper.DisplayMessageBox(this, "You have already entered a type with this name.");
                txtOriginalType.Focus();
                return;
            }

            // VB writes generics as "(Of T)" and the other languages as "<T>", so a bracket from
            // the wrong style is rejected. For example, "List<int>" is refused when the source is
            // VB. The next three checks apply the same rule to the non-VB source and to the target
            // side.
            if (LanguageSettings.SourceIsVB && originalType.IndexOf('<') > -1)
            {
                await MessageBoxHelper.DisplayMessageBox(this, "Specify the original type with a VB-format generic.");
                txtOriginalType.Focus();
                return;
            }

            if (LanguageSettings.SourceIsVB == false && originalType.IndexOf('(') > -1)
            {
                await MessageBoxHelper.DisplayMessageBox(this,
                    "Specify the original type with a " + LanguageSettings.SourceLanguageName + "-format generic.");
                txtOriginalType.Focus();
                return;
            }

            if (LanguageSettings.TargetIsVB && replacementType.IndexOf('<') > -1)
            {
                await MessageBoxHelper.DisplayMessageBox(this, "Specify the replacement type with a VB-format generic.");
                txtReplacementType.Focus();
                return;
            }

            if (LanguageSettings.TargetIsVB == false && replacementType.IndexOf('(') > -1)
            {
                await MessageBoxHelper.DisplayMessageBox(this,
                    "Specify the replacement type with a " + LanguageSettings.TargetLanguageName + "-format generic.");
                txtReplacementType.Focus();
                return;
            }

            // Wildcard handling. Spaces around '?' are collapsed first, so "Dictionary< ?,
            // string>" becomes "Dictionary<?, string>" and VB "List(Of?)" becomes "List(Of ?)".
            int hookPos = originalType.IndexOf('?');
            if (hookPos > -1)
            {
                originalType = originalType.Replace("? ,", "?,");
                if (LanguageSettings.SourceIsVB)
                {
                    originalType = originalType.Replace("(Of?", "(Of ?");
                    originalType = originalType.Replace(" (Of ?", "(Of ?");
                    originalType = originalType.Replace("? )", "?)");
                    originalType = originalType.Replace("?) ", "?)");
                }
                else
                {
                    originalType = originalType.Replace("< ?", "<?");
                    originalType = originalType.Replace(" <?", "<?");
                    originalType = originalType.Replace("? >", "?>");
                    originalType = originalType.Replace("?> ", "?>");
                }

                // The earlier index is stale after the replacements shift the text. Only this
                // first '?' position is passed to IsEmbeddedWildcard.
                hookPos = originalType.IndexOf('?'); // Recheck the position
                if (TypeReplacementLogic.IsEmbeddedWildcard(originalType, hookPos))
                {
                    await MessageBoxHelper.DisplayMessageBox(this,
                        "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
                    txtOriginalType.Focus();
                    return;
                }

                // The replacement's wildcards are examined only inside this branch, where the
                // original has one. The else branch below rejects a replacement wildcard when the
                // original has none.
                hookPos = replacementType.IndexOf('?');
                if (hookPos > -1)
                {
                    replacementType = replacementType.Replace("? ,", "?,");
                    if (LanguageSettings.TargetIsVB)
                    {
                        replacementType = replacementType.Replace("(Of?", "(Of ?");
                        replacementType = replacementType.Replace(" (Of ?", "(Of ?");
                        replacementType = replacementType.Replace("? )", "?)");
                        replacementType = replacementType.Replace("?) ", "?)");
                    }
                    else
                    {
                        replacementType = replacementType.Replace("< ?", "<?");
                        replacementType = replacementType.Replace(" <?", "<?");
                        replacementType = replacementType.Replace("? >", "?>");
                        replacementType = replacementType.Replace("?> ", "?>");
                    }

                    hookPos = replacementType.IndexOf('?'); // Recheck the position
                    if (TypeReplacementLogic.IsEmbeddedWildcard(replacementType, hookPos))
                    {
                        await MessageBoxHelper.DisplayMessageBox(this,
                            "The wildcard character '?' can only be used to indicate a type in a generic type specifier.");
                        txtReplacementType.Focus();
                        return;
                    }

                    List<string> originalTypeArgs = null;
                    List<string> replacementTypeArgs = null;
                    string originalArgsUnusedBaseType = null;
                    string originalArgsUnusedText = null;
                    string replacementArgsUnusedBaseType = null;
                    string replacementArgsUnusedText = null;
                    // The helper fills the argument lists by ref. The base-type and text outputs
                    // are not used here, and the null check below covers lists the helper leaves
                    // unassigned.
                    TypeReplacementLogic.FindTypeSpecifiersOfGenericType(originalType, ref originalArgsUnusedBaseType,
                        ref originalArgsUnusedText, ref originalTypeArgs);
                    TypeReplacementLogic.FindTypeSpecifiersOfGenericType(replacementType, ref replacementArgsUnusedBaseType,
                        ref replacementArgsUnusedText, ref replacementTypeArgs);

                    if (replacementTypeArgs != null && originalTypeArgs != null)
                    {
                        for (int i = 0; i < replacementTypeArgs.Count; ++i)
                        {
                            // Wildcards are matched by position. With original "Dictionary<?,
                            // string>" and replacement "Dictionary<string, ?>", i=1 gives "?"
                            // against "string", so the input is rejected. An index past the end of
                            // the original's arguments is rejected too. Trim removes the space
                            // that follows a comma.
                            if (replacementTypeArgs[i].Trim() == "?" && (i >= originalTypeArgs.Count || originalTypeArgs[i].Trim() != "?"))
                            {
                                await MessageBoxHelper.DisplayMessageBox(this,
                                    "The wildcard character '?' can only be used in the replacement generic type specifier in the same position as an original generic type specifier wildcard.");
                                txtReplacementType.Focus();
                                return;
                            }
                        }
                    }
                }
            }
            else if (replacementType.IndexOf('?') > -1)
            {
                await MessageBoxHelper.DisplayMessageBox(this,
                    "The wildcard character '?' can only be used in the replacement type if it is specified in the original type.");
                txtReplacementType.Focus();
                return;
            }

            // Reached only after every check has passed. The normalized strings, not the raw text
            // box contents, are what the caller receives.
            _newOriginalType = originalType;
            _newReplacementType = replacementType;
            DialogResult = DialogResult.OK;

            Close();
        }
    }
}
