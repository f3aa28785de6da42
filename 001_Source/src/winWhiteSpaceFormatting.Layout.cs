/*
 * Builds the whole Avalonia layout of the white-space formatting options dialog in code: a
 * fixed-size window holding one tab control of option pages, a separator rectangle and a bottom
 * row with a help button and an OK/Cancel pair. InitializeComponent creates the tab control first,
 * then calls one Add...Tab method per page in the order the tabs should appear, then builds the
 * button row, and last attaches and completes the shared name scope. Each page method nests
 * DockPanels and StackPanels and creates its controls through the Create... helpers. Those helpers
 * name each control, register it in nameScope, set its tab index and optionally subscribe a change
 * handler. The AddChild overloads insert a control into its parent and hand it back, so one
 * expression both places a control and stores it in its field.
 */
using System;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Interactivity;
using Avalonia.Layout;

namespace Dorbevo
{
    internal partial class winWhiteSpaceFormatting : Window
    {
        /// <summary>
        /// One scope is shared by every control passed through Register, so each name given to
        /// Register or the Create helpers must be unique across all pages of the window. It is
        /// attached to the window and completed only at the end of InitializeComponent.
        /// </summary>
        private readonly NameScope nameScope = new NameScope();

        /// <summary>
        /// Assigned before any Add...Tab call because AddTab appends to its Items; building a page
        /// earlier would dereference a null field.
        /// </summary>
        private TabControl tabMain;

        /// <summary>
        /// A TabItem field exists only for pages built with a name (Braces, the three Spacing
        /// pages, Line Endings, Pointers, LINQ). The Indentation, Control Statements, Method
        /// Declarations, Method Calls and String Literal Concatenation pages are created with a
        /// null name and are not kept.
        /// </summary>
        private TabItem tabBraces;
        private RadioButton optOpeningBracesOnNextLine;
        private RadioButton optOpeningBracesOnSameLine;
        private TextBox txtBracesExample;
        private CheckBox chkIndentBraces;
        private CheckBox chkPlaceElseAndCatchOnSameLineAsClosingBrace;
        private CheckBox chkPlaceWhileOnSameLineAsClosingBrace;
        private CheckBox chkRemoveBracesForSingleStatementBlocks;
        private CheckBox chkRegardCommentsAsStatements;

        /// <summary>
        /// These Indentation page controls have no TabItem field beside them because
        /// AddIndentationTab passes a null name to AddTab.
        /// </summary>
        private Label lblIndentType;
        private RadioButton optTabs;
        private RadioButton optSpaces;
        private Label lblIndentLength;
        private NumericUpDown numTabSize;

        /// <summary>
        /// The C-style, VB and Python spacing pages all get the same "Spacing" header, so only
        /// these fields and their registered names tell them apart.
        /// </summary>
        private TabItem tabCStyleTargetSpacing;
        private CheckBox chkPadParenthesisContents;
        private CheckBox chkPadBraceContents;
        private CheckBox chkPadBracketContents;
        private CheckBox chkUseSpacesAroundUnaryOperators;
        private CheckBox chkUseSpaceAfterKeywordsInControlFlow;
        private CheckBox chkCStyleTargetEnforceSpaceAfterCommentToken;
        private CheckBox chkCStyleTargetEnforceSpacesAroundBinaryOperators;
        private TextBox txtSpacingExample;

        private TabItem tabVBTargetSpacing;
        private CheckBox chkVBTargetEnforceSpaceAfterCommentToken;
        private CheckBox chkVBTargetUseGenerousLineSpacing;

        private TabItem tabPythonTargetSpacing;
        private CheckBox chkPythonTargetEnforceSpaceAfterCommentToken;
        private CheckBox chkPythonTargetEnforceSpacesAroundBinaryOperators;

        private TabItem tabLineEndings;
        private RadioButton optSlashRSlashN;
        private RadioButton optSlashN;

        private TabItem tabPointers;
        private RadioButton optPointerCharsBeforeName;
        private RadioButton optPointerCharsAfterType;

        /// <summary>
        /// Control Statements page: a checkbox that turns breaking on, a radio pair for logical
        /// operator placement, three layout checkboxes, an example box, and two numeric thresholds
        /// joined by a both/either radio pair.
        /// </summary>
        private CheckBox chkBreakControlStatements;
        private RadioButton optLinesStartWithLogicalOps;
        private RadioButton optLinesEndWithLogicalOps;
        private CheckBox chkControlStructuresFirstConditionOnNewLine;
        private CheckBox chkControlStructuresClosingParenthesisOnNewLine;
        private CheckBox chkControlStructuresIndentClosingParenthesis;
        private TextBox txtControlHeadersExample;
        private Label lblControlStructuresMinimumConditions;
        private Label lblControlStructuresMinimumLineLength;
        private NumericUpDown numControlStructuresMinimumConditions;
        private NumericUpDown numControlStructuresMinimumLineLength;
        private RadioButton optControlStructuresBothConditions;
        private RadioButton optControlStructuresEitherCondition;

        /// <summary>
        /// The Method Declarations page and the Method Calls page below share one shape: an enable
        /// checkbox, three layout checkboxes, an example box, a per-line character maximum and a
        /// minimum item count.
        /// </summary>
        private CheckBox chkBreakMethodDeclarations;
        private CheckBox chkMethodDeclarationsFirstItemOnNewLine;
        private CheckBox chkMethodDeclarationsClosingParenthesisOnNewLine;
        private CheckBox chkMethodDeclarationsIndentClosingParenthesis;
        private TextBox txtMethodDeclarationsExample;
        private Label lblMaximumParameterCharacters;
        private Label lblMethodDeclarationsMinimumItems;
        private NumericUpDown numMaximumNumberOfParameterCharactersPerLine;
        private NumericUpDown numMethodDeclarationsMinimumItems;

        private CheckBox chkBreakMethodCalls;
        private CheckBox chkMethodCallsFirstItemOnNewLine;
        private CheckBox chkMethodCallsClosingParenthesisOnNewLine;
        private CheckBox chkMethodCallsIndentClosingParenthesis;
        private TextBox txtMethodCallsExample;
        private Label lblMaximumArgumentCharacters;
        private Label lblMethodCallsMinimumItems;
        private NumericUpDown numMaximumNumberOfArgumentCharactersPerLine;
        private NumericUpDown numMethodCallsMinimumItems;

        private CheckBox chkBreakStringLiteralConcatenation;
        private RadioButton optLinesStartWithConcatenationOperator;
        private RadioButton optLinesEndWithConcatenationOperator;
        private Label lblStringConcatenationMinimumLineLength;
        private NumericUpDown numStringConcatenationMinimumLineLength;
        private TextBox txtStringConcatenationExample;

        private TabItem tabLINQ;
        private CheckBox chkStartLINQQueriesOnNewLine;
        private CheckBox chkBreakLINQQueriesOnKeywords;

        private Button cmdHelp;
        private Button cmdOK;
        private Button cmdCancel;

        /// <summary>
        /// The fields above are filled in by the Add...Tab methods that this call runs.
        /// </summary>
        public winWhiteSpaceFormatting()
        {
            // All controls are created and registered before the constructor returns.
            InitializeComponent();
        }

        /// <summary>
        /// Makes the window a fixed, non-resizable 800 by 430, of which the tab control takes a
        /// fixed 370. It docks the tab control and a separator rectangle at the top and the button
        /// row at the bottom, and calls the page builders in the order their tabs appear. The
        /// background is bound to the MainPanelBackColor resource through an observable, so it
        /// follows later changes of that resource. OK is the default button and Cancel the cancel
        /// button, so Enter and Escape reach their Click handlers. The buttons use tab indices 30,
        /// 32 and 33, above every index used on the pages, where the highest is 10.
        /// </summary>
        private void InitializeComponent()
        {
            Width = 800;
            Height = 430;
            CanResize = false;
            Title = "...set at runtime...";
            Classes.Add("DorbevoDesktopDialog");

            DockPanel mainPanel = new DockPanel();
            mainPanel.Bind(Panel.BackgroundProperty, mainPanel.GetResourceObservable("MainPanelBackColor"));
            Content = mainPanel;

            tabMain = Register(new TabControl { Height = 370 }, "tabMain");
            tabMain.Classes.Add("DorbevoScrollingTab");
            AddChild(mainPanel, tabMain, Dock.Top);

            AddBracesTab();
            AddIndentationTab();
            AddCStyleTargetSpacingTab();
            AddVBTargetSpacingTab();
            AddPythonTargetSpacingTab();
            AddLineEndingsTab();
            AddPointersTab();
            AddControlStatementsTab();
            AddMethodDeclarationsTab();
            AddMethodCallsTab();
            AddStringLiteralConcatenationTab();
            AddLINQTab();

            Rectangle tabBottomRectangle = new Rectangle();
            tabBottomRectangle.Classes.Add("DorbevoTabBottomRectangle");
            AddChild(mainPanel, tabBottomRectangle, Dock.Top);

            DockPanel buttonPanel = AddChild(mainPanel, new DockPanel { LastChildFill = false, Margin = new Thickness(12) }, Dock.Bottom);

            cmdHelp = Register(new Button { TabIndex = 30 }, "cmdHelp");
            cmdHelp.Classes.Add("DorbevoHelpButton");
            cmdHelp.Click += cmdHelp_Click;
            AddChild(buttonPanel, cmdHelp, Dock.Left);

            StackPanel okCancelPanel = AddChild(buttonPanel, new StackPanel { Orientation = Orientation.Horizontal }, Dock.Right);

            cmdOK = Register(new Button { TabIndex = 32, IsDefault = true, Content = "OK", Margin = new Thickness(0, 0, 3, 0) }, "cmdOK");
            cmdOK.Classes.Add("DorbevoButton");
            cmdOK.Click += cmdOK_Click;
            AddChild(okCancelPanel, cmdOK);

            cmdCancel = Register(new Button { TabIndex = 33, IsCancel = true, Content = "Cancel", Margin = new Thickness(3, 0, 0, 0) }, "cmdCancel");
            cmdCancel.Classes.Add("DorbevoButton");
            cmdCancel.Click += cmdCancel_Click;
            AddChild(okCancelPanel, cmdCancel);

            NameScope.SetNameScope(this, nameScope);
            nameScope.Complete();
        }

        /// <summary>
        /// The top row holds the brace-placement radio pair on the left and the example box on the
        /// right, and the remaining brace checkboxes stack below. bracesPanel keeps DockPanel's
        /// default LastChildFill, so its last child, the checkbox stack docked Bottom, is given the
        /// leftover space.
        /// </summary>
        private void AddBracesTab()
        {
            DockPanel bracesPanel = new DockPanel { Margin = new Thickness(12) };
            tabBraces = AddTab("tabBraces", "Braces", bracesPanel);

            // LastChildFill is off, so the example box, the last child docked Right, is placed at
            // the right edge rather than being handed the remaining width.
            DockPanel openBracePanel = AddChild(bracesPanel, new DockPanel { LastChildFill = false }, Dock.Top);

            StackPanel openBraceOptions = AddChild(openBracePanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Left);
            // Both radio buttons share the group name OpenBrace, so checking one unchecks the
            // other. No change handler is attached to either one.
            optOpeningBracesOnNextLine = AddChild(openBraceOptions, CreateRadioButton("optOpeningBracesOnNextLine", 0, "OpenBrace", "Open brace on next line"));
            optOpeningBracesOnSameLine = AddChild(openBraceOptions, CreateRadioButton("optOpeningBracesOnSameLine", 1, "OpenBrace", "Open brace on same line"));

            txtBracesExample = AddChild(openBracePanel, CreateExampleTextBox("txtBracesExample", 2, 230, 100), Dock.Right);

            StackPanel braceOptions = AddChild(bracesPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Bottom);
            // Tab indices continue from the radio pair (0, 1) and the example box (2), running 3
            // to 7 down the checkbox column.
            chkIndentBraces = AddChild(braceOptions, CreateCheckBox("chkIndentBraces", 3, "Indent braces"));
            chkPlaceElseAndCatchOnSameLineAsClosingBrace = AddChild(braceOptions, CreateCheckBox("chkPlaceElseAndCatchOnSameLineAsClosingBrace", 4, "Place else/catch/finally on the prior closing brace line"));
            chkPlaceWhileOnSameLineAsClosingBrace = AddChild(braceOptions, CreateCheckBox("chkPlaceWhileOnSameLineAsClosingBrace", 5, "Place 'while' on the closing brace line of do-while blocks"));
            chkRemoveBracesForSingleStatementBlocks = AddChild(braceOptions, CreateCheckBox("chkRemoveBracesForSingleStatementBlocks", 6, "Remove braces for single statement blocks"));
            chkRegardCommentsAsStatements = AddChild(braceOptions, CreateCheckBox("chkRegardCommentsAsStatements", 7, "Regard a comment as a statement"));
            // The left margin of 30 indents this option under the remove-braces checkbox above it,
            // marking it as a sub-option of that setting.
            chkRegardCommentsAsStatements.Margin = new Thickness(30, 0, 0, 0);
        }

        /// <summary>
        /// The indentation-type label and radio pair share one row, and the indent length label and
        /// spinner share the next. The page is added with a null name, so its TabItem is neither
        /// registered nor stored.
        /// </summary>
        private void AddIndentationTab()
        {
            DockPanel indentationPanel = new DockPanel { LastChildFill = false, Margin = new Thickness(12) };
            AddTab(null, "Indentation", indentationPanel);

            StackPanel indentTypePanel = AddChild(indentationPanel, new StackPanel { Orientation = Orientation.Horizontal }, Dock.Top);
            lblIndentType = AddChild(indentTypePanel, CreateLabel("lblIndentType", "Preferred type of indentation", new Thickness(0, 4, 0, 0)));
            // Both indentation radio buttons report to SpacesVsTabsChanged. IsCheckedChanged fires
            // on checking and on unchecking, so switching from Tabs to Spaces runs the handler
            // twice, once for each button.
            optTabs = AddChild(indentTypePanel, CreateRadioButton("optTabs", 0, "Indentation", "Tabs", SpacesVsTabsChanged));
            optTabs.Margin = new Thickness(30, 0, 3, 0);
            optSpaces = AddChild(indentTypePanel, CreateRadioButton("optSpaces", 1, "Indentation", "Spaces", SpacesVsTabsChanged));
            optSpaces.Margin = new Thickness(30, 0, 3, 0);

            StackPanel indentLengthPanel = AddChild(indentationPanel, new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(0, 3, 0, 0) }, Dock.Top);
            lblIndentLength = AddChild(indentLengthPanel, CreateLabel("lblIndentLength", "...set at runtime...", new Thickness(0, 8, 0, 0)));
            // Tab index 2 follows the radio pair. The spinner runs from 2 to 8 in steps of 1 and
            // starts at 4, and no value-changed handler is passed for it.
            numTabSize = AddChild(indentLengthPanel, CreateNumericUpDown("numTabSize", 2, 2, 8, 1, 4));
            numTabSize.Margin = new Thickness(50, 3, 3, 3);
        }

        /// <summary>
        /// A checkbox column sits on the left and the example box on the right. Every checkbox on
        /// this page is given a change handler, with tab indices 0 to 6 and 7 for the example box.
        /// </summary>
        private void AddCStyleTargetSpacingTab()
        {
            DockPanel spacingPanel = new DockPanel { LastChildFill = false, Margin = new Thickness(12) };
            tabCStyleTargetSpacing = AddTab("tabCStyleTargetSpacing", "Spacing", spacingPanel);

            StackPanel spacingOptions = AddChild(spacingPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Left);
            chkPadParenthesisContents = AddChild(spacingOptions, CreateCheckBox("chkPadParenthesisContents", 0, "Pad parenthesis contents with spaces", chkPadParenthesisContents_CheckedChanged));
            chkPadBraceContents = AddChild(spacingOptions, CreateCheckBox("chkPadBraceContents", 1, "Pad brace contents with spaces", chkPadBraceContents_CheckedChanged));
            chkPadBracketContents = AddChild(spacingOptions, CreateCheckBox("chkPadBracketContents", 2, "Pad bracket contents with spaces", chkPadBracketContents_CheckedChanged));
            chkUseSpacesAroundUnaryOperators = AddChild(spacingOptions, CreateCheckBox("chkUseSpacesAroundUnaryOperators", 3, "Use spaces around unary operators", chkUseSpacesAroundUnaryOperators_CheckedChanged));
            chkUseSpaceAfterKeywordsInControlFlow = AddChild(spacingOptions, CreateCheckBox("chkUseSpaceAfterKeywordsInControlFlow", 4, "Use space after control flow keywords", chkPadBraceContents_CheckedChanged));
            chkCStyleTargetEnforceSpaceAfterCommentToken = AddChild(spacingOptions, CreateCheckBox("chkCStyleTargetEnforceSpaceAfterCommentToken", 5, "Enforce space after comment token", chkSpaceAfterCommentToken_CheckedChanged));
            chkCStyleTargetEnforceSpacesAroundBinaryOperators = AddChild(spacingOptions, CreateCheckBox("chkCStyleTargetEnforceSpacesAroundBinaryOperators", 6, "Enforce spaces around binary operators", chkEnforceSpacesAroundBinaryOperators_CheckedChanged));

            txtSpacingExample = AddChild(spacingPanel, CreateExampleTextBox("txtSpacingExample", 7, 230, 120), Dock.Right);
            // Top alignment keeps the fixed 120-high box against the top edge of its full-height
            // slot instead of centring it there.
            txtSpacingExample.VerticalAlignment = VerticalAlignment.Top;
        }

        /// <summary>
        /// A plain vertical stack is used directly as the tab content, with no example box and no
        /// change handlers on its two checkboxes.
        /// </summary>
        private void AddVBTargetSpacingTab()
        {
            StackPanel spacingOptions = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(12) };
            tabVBTargetSpacing = AddTab("tabVBTargetSpacing", "Spacing", spacingOptions);

            chkVBTargetEnforceSpaceAfterCommentToken = AddChild(spacingOptions, CreateCheckBox("chkVBTargetEnforceSpaceAfterCommentToken", 0, "Enforce space after comment token"));
            chkVBTargetUseGenerousLineSpacing = AddChild(spacingOptions, CreateCheckBox("chkVBTargetUseGenerousLineSpacing", 1, "Use generous line spacing"));
        }

        /// <summary>
        /// Same layout as the VB page. The Python comment-token checkbox is a separate control from
        /// the C-style and VB ones, so each target holds its own value.
        /// </summary>
        private void AddPythonTargetSpacingTab()
        {
            StackPanel spacingOptions = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(12) };
            tabPythonTargetSpacing = AddTab("tabPythonTargetSpacing", "Spacing", spacingOptions);

            chkPythonTargetEnforceSpaceAfterCommentToken = AddChild(spacingOptions, CreateCheckBox("chkPythonTargetEnforceSpaceAfterCommentToken", 0, "Enforce space after comment token"));
            chkPythonTargetEnforceSpacesAroundBinaryOperators = AddChild(spacingOptions, CreateCheckBox("chkPythonTargetEnforceSpacesAroundBinaryOperators", 1, "Enforce spaces around binary operators"));
        }

        /// <summary>
        /// The radio captions spell out escape sequences: the C# literal "\\r\\n" displays the four
        /// characters backslash, r, backslash, n, not a line break.
        /// </summary>
        private void AddLineEndingsTab()
        {
            StackPanel lineEndingOptions = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(12) };
            tabLineEndings = AddTab("tabLineEndings", "Line Endings", lineEndingOptions);

            // Unnamed label: CreateLabel skips registration when the name is null, so this caption
            // has no field and no scope entry.
            AddChild(lineEndingOptions, CreateLabel(null, "Output lines separated by", new Thickness(0, 4, 0, 0)));
            optSlashRSlashN = AddChild(lineEndingOptions, CreateRadioButton("optSlashRSlashN", 0, "LineEndings", "\\r\\n"));
            optSlashRSlashN.Margin = new Thickness(30, 0, 3, 0);
            optSlashN = AddChild(lineEndingOptions, CreateRadioButton("optSlashN", 1, "LineEndings", "\\n"));
            optSlashN.Margin = new Thickness(30, 0, 3, 0);
        }

        /// <summary>
        /// A pointer placement pair in group PointerPlacement, with each caption showing a sample
        /// declaration in that style.
        /// </summary>
        private void AddPointersTab()
        {
            StackPanel pointerOptions = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(12) };
            tabPointers = AddTab("tabPointers", "Pointers", pointerOptions);

            AddChild(pointerOptions, CreateLabel(null, "Placement of pointer symbol", new Thickness(0, 4, 0, 0)));
            optPointerCharsBeforeName = AddChild(pointerOptions, CreateRadioButton("optPointerCharsBeforeName", 0, "PointerPlacement", "Immediately before name - e.g., Foo *myFoo"));
            optPointerCharsBeforeName.Margin = new Thickness(30, 0, 3, 0);
            optPointerCharsAfterType = AddChild(pointerOptions, CreateRadioButton("optPointerCharsAfterType", 1, "PointerPlacement", "Immediately after type - e.g., Foo* myFoo"));
            optPointerCharsAfterType.Margin = new Thickness(30, 0, 3, 0);
        }

        /// <summary>
        /// The top row has the break options on the left and the example box on the right. The
        /// bottom row is three columns: two labels, their two spinners, and the both/either radio
        /// pair. Labels line up with their spinners only through the chosen margins: top margins of
        /// 8 and 14 on the labels, and 3 around each spinner.
        /// </summary>
        private void AddControlStatementsTab()
        {
            DockPanel controlStatementsPanel = new DockPanel { LastChildFill = false, Margin = new Thickness(12) };
            AddTab(null, "Control Statements", controlStatementsPanel);

            DockPanel topPanel = AddChild(controlStatementsPanel, new DockPanel { LastChildFill = false }, Dock.Top);

            StackPanel breakOptions = AddChild(topPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Left);
            // The dependent options below are indented by 30, and indent-closing-parenthesis by
            // 60, showing that it hangs off the closing-parenthesis option above it.
            chkBreakControlStatements = AddChild(breakOptions, CreateCheckBox("chkBreakControlStatements", 0, "Break on primary conditions", chkBreakControlStatements_CheckedChanged));
            // Both placement radio buttons share LogicalOperatorPlacementChanged, so switching
            // from one to the other raises IsCheckedChanged on both and runs the handler twice.
            optLinesStartWithLogicalOps = AddChild(breakOptions, CreateRadioButton("optLinesStartWithLogicalOps", 1, "LogicalOperatorPlacement", "Lines start with logical operators", LogicalOperatorPlacementChanged));
            optLinesStartWithLogicalOps.Margin = new Thickness(30, 0, 3, 0);
            optLinesEndWithLogicalOps = AddChild(breakOptions, CreateRadioButton("optLinesEndWithLogicalOps", 2, "LogicalOperatorPlacement", "Lines end with logical operators", LogicalOperatorPlacementChanged));
            optLinesEndWithLogicalOps.Margin = new Thickness(30, 0, 3, 0);
            chkControlStructuresFirstConditionOnNewLine = AddChild(breakOptions, CreateCheckBox("chkControlStructuresFirstConditionOnNewLine", 3, "First condition on new line", chkControlStructuresFirstConditionOnNewLine_CheckedChanged));
            chkControlStructuresFirstConditionOnNewLine.Margin = new Thickness(30, 0, 3, 0);
            chkControlStructuresClosingParenthesisOnNewLine = AddChild(breakOptions, CreateCheckBox("chkControlStructuresClosingParenthesisOnNewLine", 4, "Closing parenthesis on new line", chkControlStructuresClosingParenthesisOnNewLine_CheckedChanged));
            chkControlStructuresClosingParenthesisOnNewLine.Margin = new Thickness(30, 0, 3, 0);
            chkControlStructuresIndentClosingParenthesis = AddChild(breakOptions, CreateCheckBox("chkControlStructuresIndentClosingParenthesis", 5, "Indent closing parenthesis", chkControlStructuresIndentClosingParenthesis_CheckedChanged));
            chkControlStructuresIndentClosingParenthesis.Margin = new Thickness(60, 0, 0, 0);

            StackPanel examplePanel = AddChild(topPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Right);
            // The example box sits inside a vertical StackPanel that is docked Right, not docked
            // directly as on the Braces page.
            txtControlHeadersExample = AddChild(examplePanel, CreateExampleTextBox("txtControlHeadersExample", 6, 230, 100));

            StackPanel thresholdPanel = AddChild(controlStatementsPanel, new StackPanel { Orientation = Orientation.Horizontal }, Dock.Bottom);

            StackPanel thresholdLabels = AddChild(thresholdPanel, new StackPanel { Orientation = Orientation.Vertical });
            lblControlStructuresMinimumConditions = AddChild(thresholdLabels, CreateLabel("lblControlStructuresMinimumConditions", "Minimum number of conditions for option to take effect", new Thickness(30, 8, 0, 0)));
            lblControlStructuresMinimumLineLength = AddChild(thresholdLabels, CreateLabel("lblControlStructuresMinimumLineLength", "Minimum line length in characters for option to take effect", new Thickness(30, 14, 0, 0)));

            StackPanel thresholdValues = AddChild(thresholdPanel, new StackPanel { Orientation = Orientation.Vertical });
            // Minimum conditions runs from 2 to 10 in steps of 1, starting at 2. Minimum line
            // length runs from 10 to 200 in steps of 10, starting at 40, so one click up from 40
            // gives 50, and both limits, 10 and 200, are reachable exactly.
            numControlStructuresMinimumConditions = AddChild(thresholdValues, CreateNumericUpDown("numControlStructuresMinimumConditions", 7, 2, 10, 1, 2, numControlStructuresMinimumConditions_ValueChanged));
            numControlStructuresMinimumConditions.Margin = new Thickness(20, 3, 3, 3);
            numControlStructuresMinimumLineLength = AddChild(thresholdValues, CreateNumericUpDown("numControlStructuresMinimumLineLength", 8, 10, 200, 10, 40, numControlStructuresMinimumLineLength_ValueChanged));
            numControlStructuresMinimumLineLength.Margin = new Thickness(20, 3, 3, 3);

            StackPanel conditionOptions = AddChild(thresholdPanel, new StackPanel { Orientation = Orientation.Vertical });
            // This radio pair has no handler. Its tab indices 9 and 10 are the highest used on any
            // page.
            optControlStructuresBothConditions = AddChild(conditionOptions, CreateRadioButton("optControlStructuresBothConditions", 9, "ControlStructuresConditions", "Require both conditions"));
            optControlStructuresBothConditions.Margin = new Thickness(20, 3, 0, 0);
            optControlStructuresEitherCondition = AddChild(conditionOptions, CreateRadioButton("optControlStructuresEitherCondition", 10, "ControlStructuresConditions", "Require either condition"));
            optControlStructuresEitherCondition.Margin = new Thickness(20, 3, 0, 0);
        }

        /// <summary>
        /// Same structure as the Control Statements page, minus the operator radio pair and the
        /// both/either choice. The example box is wider here, 380 rather than 230.
        /// </summary>
        private void AddMethodDeclarationsTab()
        {
            DockPanel methodDeclarationsPanel = new DockPanel { LastChildFill = false, Margin = new Thickness(12) };
            AddTab(null, "Method Declarations", methodDeclarationsPanel);

            DockPanel topPanel = AddChild(methodDeclarationsPanel, new DockPanel { LastChildFill = false }, Dock.Top);

            StackPanel breakOptions = AddChild(topPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Left);
            chkBreakMethodDeclarations = AddChild(breakOptions, CreateCheckBox("chkBreakMethodDeclarations", 0, "Break on parameters", chkBreakMethodDeclarations_CheckedChanged));
            chkMethodDeclarationsFirstItemOnNewLine = AddChild(breakOptions, CreateCheckBox("chkMethodDeclarationsFirstItemOnNewLine", 1, "First parameter on new line", chkMethodDeclarationsFirstItemOnNewLine_CheckedChanged));
            chkMethodDeclarationsFirstItemOnNewLine.Margin = new Thickness(30, 0, 3, 0);
            chkMethodDeclarationsClosingParenthesisOnNewLine = AddChild(breakOptions, CreateCheckBox("chkMethodDeclarationsClosingParenthesisOnNewLine", 2, "Closing parenthesis on new line", chkMethodDeclarationsClosingParenthesisOnNewLine_CheckedChanged));
            chkMethodDeclarationsClosingParenthesisOnNewLine.Margin = new Thickness(30, 0, 3, 0);
            chkMethodDeclarationsIndentClosingParenthesis = AddChild(breakOptions, CreateCheckBox("chkMethodDeclarationsIndentClosingParenthesis", 3, "Indent closing parenthesis", chkMethodDeclarationsIndentClosingParenthesis_CheckedChanged));
            chkMethodDeclarationsIndentClosingParenthesis.Margin = new Thickness(60, 0, 0, 0);

            StackPanel examplePanel = AddChild(topPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Right);
            txtMethodDeclarationsExample = AddChild(examplePanel, CreateExampleTextBox("txtMethodDeclarationsExample", 4, 380, 100));

            StackPanel thresholdPanel = AddChild(methodDeclarationsPanel, new StackPanel { Orientation = Orientation.Horizontal }, Dock.Bottom);

            StackPanel thresholdLabels = AddChild(thresholdPanel, new StackPanel { Orientation = Orientation.Vertical });
            lblMaximumParameterCharacters = AddChild(thresholdLabels, CreateLabel("lblMaximumParameterCharacters", "Maximum number of parameter characters per converted line", new Thickness(30, 8, 0, 0)));
            lblMethodDeclarationsMinimumItems = AddChild(thresholdLabels, CreateLabel("lblMethodDeclarationsMinimumItems", "Minimum number of parameters for option to take effect", new Thickness(30, 14, 0, 0)));

            StackPanel thresholdValues = AddChild(thresholdPanel, new StackPanel { Orientation = Orientation.Vertical });
            // The character-limit spinner runs from 10 to 200 by 10, starting at 40. The minimum
            // parameter count runs from 2 to 10 by 1, starting at 2.
            numMaximumNumberOfParameterCharactersPerLine = AddChild(thresholdValues, CreateNumericUpDown("numMaximumNumberOfParameterCharactersPerLine", 5, 10, 200, 10, 40, numMaximumNumberOfParameterCharactersPerLine_ValueChanged));
            numMaximumNumberOfParameterCharactersPerLine.Margin = new Thickness(20, 3, 3, 3);
            numMethodDeclarationsMinimumItems = AddChild(thresholdValues, CreateNumericUpDown("numMethodDeclarationsMinimumItems", 6, 2, 10, 1, 2, numMethodDeclarationsMinimumItems_ValueChanged));
            numMethodDeclarationsMinimumItems.Margin = new Thickness(20, 3, 3, 3);
        }

        /// <summary>
        /// Mirrors AddMethodDeclarationsTab control for control, with argument wording, Calls names
        /// and the same widths and ranges.
        /// </summary>
        private void AddMethodCallsTab()
        {
            DockPanel methodCallsPanel = new DockPanel { LastChildFill = false, Margin = new Thickness(12) };
            AddTab(null, "Method Calls", methodCallsPanel);

            DockPanel topPanel = AddChild(methodCallsPanel, new DockPanel { LastChildFill = false }, Dock.Top);

            StackPanel breakOptions = AddChild(topPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Left);
            // Tab indices are 0 to 3 for the checkboxes, 4 for the example box, and 5 and 6 for
            // the spinners, matching the declarations page.
            chkBreakMethodCalls = AddChild(breakOptions, CreateCheckBox("chkBreakMethodCalls", 0, "Break on arguments", chkBreakMethodCalls_CheckedChanged));
            chkMethodCallsFirstItemOnNewLine = AddChild(breakOptions, CreateCheckBox("chkMethodCallsFirstItemOnNewLine", 1, "First argument on new line", chkMethodCallsFirstItemOnNewLine_CheckedChanged));
            chkMethodCallsFirstItemOnNewLine.Margin = new Thickness(30, 0, 3, 0);
            chkMethodCallsClosingParenthesisOnNewLine = AddChild(breakOptions, CreateCheckBox("chkMethodCallsClosingParenthesisOnNewLine", 2, "Closing parenthesis on new line", chkMethodCallsClosingParenthesisOnNewLine_CheckedChanged));
            chkMethodCallsClosingParenthesisOnNewLine.Margin = new Thickness(30, 0, 3, 0);
            chkMethodCallsIndentClosingParenthesis = AddChild(breakOptions, CreateCheckBox("chkMethodCallsIndentClosingParenthesis", 3, "Indent closing parenthesis", chkMethodCallsIndentClosingParenthesis_CheckedChanged));
            chkMethodCallsIndentClosingParenthesis.Margin = new Thickness(60, 0, 0, 0);

            StackPanel examplePanel = AddChild(topPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Right);
            txtMethodCallsExample = AddChild(examplePanel, CreateExampleTextBox("txtMethodCallsExample", 4, 380, 100));

            StackPanel thresholdPanel = AddChild(methodCallsPanel, new StackPanel { Orientation = Orientation.Horizontal }, Dock.Bottom);

            StackPanel thresholdLabels = AddChild(thresholdPanel, new StackPanel { Orientation = Orientation.Vertical });
            lblMaximumArgumentCharacters = AddChild(thresholdLabels, CreateLabel("lblMaximumArgumentCharacters", "Maximum number of argument characters per converted line", new Thickness(30, 8, 0, 0)));
            lblMethodCallsMinimumItems = AddChild(thresholdLabels, CreateLabel("lblMethodCallsMinimumItems", "Minimum number of arguments for option to take effect", new Thickness(30, 14, 0, 0)));

            StackPanel thresholdValues = AddChild(thresholdPanel, new StackPanel { Orientation = Orientation.Vertical });
            numMaximumNumberOfArgumentCharactersPerLine = AddChild(thresholdValues, CreateNumericUpDown("numMaximumNumberOfArgumentCharactersPerLine", 5, 10, 200, 10, 40, numMaximumNumberOfArgumentCharactersPerLine_ValueChanged));
            numMaximumNumberOfArgumentCharactersPerLine.Margin = new Thickness(20, 3, 3, 3);
            numMethodCallsMinimumItems = AddChild(thresholdValues, CreateNumericUpDown("numMethodCallsMinimumItems", 6, 2, 10, 1, 2, numMethodCallsMinimumItems_ValueChanged));
            numMethodCallsMinimumItems.Margin = new Thickness(20, 3, 3, 3);
        }

        /// <summary>
        /// Three parts: the break checkbox with its operator-placement radio pair, a length label
        /// with its spinner, and a 600-wide example box docked at the bottom.
        /// </summary>
        private void AddStringLiteralConcatenationTab()
        {
            DockPanel concatenationPanel = new DockPanel { LastChildFill = false, Margin = new Thickness(12) };
            AddTab(null, "String Literal Concatenation", concatenationPanel);

            StackPanel breakOptions = AddChild(concatenationPanel, new StackPanel { Orientation = Orientation.Vertical }, Dock.Top);
            chkBreakStringLiteralConcatenation = AddChild(breakOptions, CreateCheckBox("chkBreakStringLiteralConcatenation", 0, "Break on concatenation operator", chkBreakStringLiteralConcatenation_CheckedChanged));
            // Group ConcatenationOperatorPlacement differs from LogicalOperatorPlacement, so the
            // placement choices on the two pages never uncheck each other.
            optLinesStartWithConcatenationOperator = AddChild(breakOptions, CreateRadioButton("optLinesStartWithConcatenationOperator", 1, "ConcatenationOperatorPlacement", "Lines start with concatenation operator", ConcatenationOperatorPlacementChanged));
            optLinesStartWithConcatenationOperator.Margin = new Thickness(30, 0, 3, 0);
            optLinesEndWithConcatenationOperator = AddChild(breakOptions, CreateRadioButton("optLinesEndWithConcatenationOperator", 2, "ConcatenationOperatorPlacement", "Lines end with concatenation operator", ConcatenationOperatorPlacementChanged));
            optLinesEndWithConcatenationOperator.Margin = new Thickness(30, 0, 3, 0);

            StackPanel lineLengthPanel = AddChild(concatenationPanel, new StackPanel { Orientation = Orientation.Horizontal }, Dock.Top);
            lblStringConcatenationMinimumLineLength = AddChild(lineLengthPanel, CreateLabel("lblStringConcatenationMinimumLineLength", "Minimum line length in characters for option to take effect", new Thickness(30, 8, 0, 0)));
            // Tab index 3 puts the spinner after the two radio buttons. Its range is 10 to 200 by
            // 10, starting at 40.
            numStringConcatenationMinimumLineLength = AddChild(lineLengthPanel, CreateNumericUpDown("numStringConcatenationMinimumLineLength", 3, 10, 200, 10, 40, numStringConcatenationMinimumLineLength_ValueChanged));
            numStringConcatenationMinimumLineLength.Margin = new Thickness(20, 3, 3, 3);

            txtStringConcatenationExample = AddChild(concatenationPanel, CreateExampleTextBox("txtStringConcatenationExample", 4, 600, 100), Dock.Bottom);
            // Left alignment keeps the fixed-width box against the left edge instead of centring
            // it in the bottom slot.
            txtStringConcatenationExample.HorizontalAlignment = HorizontalAlignment.Left;
            txtStringConcatenationExample.Margin = new Thickness(0, 0, 0, 6);
        }

        /// <summary>
        /// A vertical stack with two checkboxes and no handlers is used directly as the tab
        /// content.
        /// </summary>
        private void AddLINQTab()
        {
            StackPanel linqOptions = new StackPanel { Orientation = Orientation.Vertical, Margin = new Thickness(12) };
            tabLINQ = AddTab("tabLINQ", "LINQ", linqOptions);

            chkStartLINQQueriesOnNewLine = AddChild(linqOptions, CreateCheckBox("chkStartLINQQueriesOnNewLine", 5, "Start LINQ queries on a new line"));
            chkBreakLINQQueriesOnKeywords = AddChild(linqOptions, CreateCheckBox("chkBreakLINQQueriesOnKeywords", 6, "Break LINQ queries on keywords"));
        }

        /// <summary>
        /// Creates the page with its header and content, tags it with the scrollable-tab style
        /// class, and registers it only when a name is given. It then appends the page to tabMain,
        /// so tabs appear in call order. It depends on tabMain already being assigned.
        /// </summary>
        private TabItem AddTab(string name, string header, Control content)
        {
            TabItem tab = new TabItem { Header = header, Content = content };
            tab.Classes.Add("DorbevoScrollableTabItem");
            if (name != null)
                Register(tab, name);
            tabMain.Items.Add(tab);
            return tab;
        }

        /// <summary>
        /// Sets Name and records the control in nameScope under that same name, then returns the
        /// control with its own type. That return lets calls nest inside field assignments and
        /// Create helpers. Because all pages share one scope, a name reused anywhere in the window
        /// collides there.
        /// </summary>
        private T Register<T>(T control, string name) where T : Control
        {
            control.Name = name;
            nameScope.Register(name, control);
            return control;
        }

        /// <summary>
        /// Adds the child without setting any attached layout property. It is used wherever no dock
        /// side is needed, such as children of StackPanels.
        /// </summary>
        private static T AddChild<T>(Panel parent, T child) where T : Control
        {
            parent.Children.Add(child);
            return child;
        }

        /// <summary>
        /// Sets the DockPanel.Dock attached property before adding the child. The property only
        /// affects layout when the parent is a DockPanel.
        /// </summary>
        private static T AddChild<T>(Panel parent, T child, Dock dock) where T : Control
        {
            DockPanel.SetDock(child, dock);
            parent.Children.Add(child);
            return child;
        }

        /// <summary>
        /// Registers the checkbox with its tab index and caption, and subscribes the handler to
        /// IsCheckedChanged when one is given. That event fires on both checking and unchecking.
        /// IsChecked is not set here, so no change event fires while the pages are built.
        /// </summary>
        private CheckBox CreateCheckBox(string name, int tabIndex, string text, EventHandler<RoutedEventArgs> checkedChanged = null)
        {
            CheckBox checkBox = Register(new CheckBox { TabIndex = tabIndex, Content = text }, name);
            if (checkedChanged != null)
                checkBox.IsCheckedChanged += checkedChanged;
            return checkBox;
        }

        /// <summary>
        /// Works like CreateCheckBox, plus GroupName. Radio buttons sharing a group name are
        /// mutually exclusive even when they sit in different panels, and distinct names keep pairs
        /// independent.
        /// </summary>
        private RadioButton CreateRadioButton(string name, int tabIndex, string groupName, string text, EventHandler<RoutedEventArgs> checkedChanged = null)
        {
            RadioButton radioButton = Register(new RadioButton { TabIndex = tabIndex, GroupName = groupName, Content = text }, name);
            if (checkedChanged != null)
                radioButton.IsCheckedChanged += checkedChanged;
            return radioButton;
        }

        /// <summary>
        /// Value is set inside the object initializer, before Register and before the optional
        /// ValueChanged subscription, so building the spinner never invokes the handler. For
        /// numTabSize the call 2, 8, 1, 4 gives a range of 2 to 8 with step 1, starting at 4.
        /// </summary>
        private NumericUpDown CreateNumericUpDown(string name, int tabIndex, decimal minimum, decimal maximum, decimal increment, decimal value, EventHandler<NumericUpDownValueChangedEventArgs> valueChanged = null)
        {
            NumericUpDown numericUpDown = Register(new NumericUpDown
            {
                TabIndex = tabIndex,
                Minimum = minimum,
                Maximum = maximum,
                Increment = increment,
                Value = value
            }, name);
            if (valueChanged != null)
                numericUpDown.ValueChanged += valueChanged;
            return numericUpDown;
        }

        /// <summary>
        /// A label is registered only when a name is given; an unnamed label is a fixed caption
        /// with no field.
        /// </summary>
        private Label CreateLabel(string name, string text, Thickness margin)
        {
            Label label = new Label { Content = text, Margin = margin };
            if (name != null)
                Register(label, name);
            return label;
        }

        /// <summary>
        /// A read-only, fixed-size box for a formatted sample. It is named and given a tab index,
        /// so focus still reaches it even though its text cannot be edited.
        /// </summary>
        private TextBox CreateExampleTextBox(string name, int tabIndex, double width, double height)
        {
            return Register(new TextBox { TabIndex = tabIndex, IsReadOnly = true, Width = width, Height = height }, name);
        }
    }
}
