using Avalonia.Controls;
using Avalonia.Controls.Primitives;

namespace Dorbevo;

// The controls InitializeComponent registers by name and the window's code uses as fields.
internal partial class winMain
{
    /// <summary>
    /// Each property looks its control up by name on every access. FindControl gives null for a
    /// name the markup lacks, so renaming a control there means changing its string here.
    /// </summary>
    private TabControl tabMain => this.FindControl<TabControl>("tabMain");
    private TextBox txtSnippetSource => this.FindControl<TextBox>("txtSnippetSource");
    private TextBox txtSnippetOutput => this.FindControl<TextBox>("txtSnippetOutput");
    private ToggleSwitch chkSyncScrolling => this.FindControl<ToggleSwitch>("chkSyncScrolling");
    private Button tbConvert => this.FindControl<Button>("tbConvert");
    private Button tbErase => this.FindControl<Button>("tbErase");
    private Button cmdConvertSnippet => this.FindControl<Button>("cmdConvertSnippet");
    private Button cmdConvertAggregate => this.FindControl<Button>("cmdConvertAggregate");
    private MenuItem mnuClear => this.FindControl<MenuItem>("mnuClear");
    private MenuItem mnuUndo => this.FindControl<MenuItem>("mnuUndo");
    private MenuItem mnuFindAgain => this.FindControl<MenuItem>("mnuFindAgain");
    private MenuItem ctxTests1 => this.FindControl<MenuItem>("ctxTests1");
    private MenuItem ctxTests2 => this.FindControl<MenuItem>("ctxTests2");
    private MenuItem ctxTests3 => this.FindControl<MenuItem>("ctxTests3");
    private MenuItem ctxSourceUndo => this.FindControl<MenuItem>("ctxSourceUndo");
    private MenuItem ctxLaunchProject => this.FindControl<MenuItem>("ctxLaunchProject");
    private MenuItem ctxConvertSnippet => this.FindControl<MenuItem>("ctxConvertSnippet");
    private MenuItem ctxConvertSnippetUsingDefaultOptions => this.FindControl<MenuItem>("ctxConvertSnippetUsingDefaultOptions");
    private MenuItem ctxCompareConvertedCodeToOriginalCode => this.FindControl<MenuItem>("ctxCompareConvertedCodeToOriginalCode");
}
