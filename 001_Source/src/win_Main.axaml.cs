/*
 * Handles the main window's menu, button and text-box events. The command-line help handler builds
 * its text step by step from the edition, console-path and conversion-direction flags, then shows
 * it in a modal help window. The upgrade and revert methods flip EditionInfo.IsFreeEdition and
 * then refresh the menus and caption. The font handlers apply a chosen font to a snippet box and
 * save it to user settings. The snippet buttons hand off to async helpers. The focus and pointer
 * handlers keep exactly one snippet box's context menu enabled and record which box last had focus
 * in _lastFocusWasSnippetSource.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;
using JavaToCSharpLogic;

namespace Dorbevo
{
    partial class winMain : Window
    {

        /// <summary>
        /// Builds the help text in a fixed order: the premium notice, the console exe path note,
        /// the options file note, the quoting advice, the direction-specific argument description
        /// and finally the examples. Each part after the first is appended with blank-line
        /// separators.
        /// </summary>
        private async void mnuCommandLineConversion_Click(object sender, RoutedEventArgs e)
        {

            // Starts empty so every later += works whether or not the free-edition sentence is
            // added.
            string message = @"";

            // Only the free edition gets this opening notice, which ends in a blank line so the
            // exe path sentence starts a new paragraph.
            if (EditionInfo.IsFreeEdition)
                message = @"Command line conversion is only available with the Premium Edition of " + AppCore.CurrentProductName + ".\n\n";

            if (ConsoleConverterInfo.IsExePathNotRequired)
                message += @"No console exe path is required.";
            else
                message += @"The console exe path is the location where the console converter was installed (typically 'Program Files' on Windows).";

            message += "\n\nYour most recent converter options are used, but if the optional last argument indicating the location of a conversion options file is included, then that file is imported before the conversion starts. A conversion options file has the extension '.opt' and is produced by exporting existing options to a file from the converter's 'File' menu.";

            message += "\n\nUse quotes for arguments that contain spaces.";

            message += "\n\n";

            // The first true ConversionDirection flag picks the description. Java and C++ sources
            // take two or three arguments. C# and VB sources also accept a single argument naming
            // a custom project conversion group. If no flag is true, no description is added, but
            // the examples still follow after the blank lines.
            if (ConversionDirection.JavaToPython)
                message += @"The console application can be launched from the command line with two or three arguments. If you specify folders, the first argument is the folder containing the Java files that you wish to convert and the second argument is the folder that the converted files will be written to. If you specify files, the first argument is the file that you wish to convert and the second argument is the path of the converted Python file.";
            else if (ConversionDirection.JavaToCSharp)
                message += @"The console application can be launched from the command line with two or three arguments. If you specify folders, the first argument is the folder containing the Java files that you wish to convert and the second argument is the folder that the converted files will be written to. If you specify files, the first argument is the file that you wish to convert and the second argument is the path of the converted C# file.";
            else if (ConversionDirection.JavaToCPlus)
                message += @"The console application can be launched from the command line with two or three arguments. If you specify folders, the first argument is the folder containing the Java files that you wish to convert and the second argument is the folder that the converted files will be written to. If you specify files, the first argument is the file that you wish to convert and the second argument is the path of the converted C++ header file.";
            else if (ConversionDirection.CPlusToCSharp)
                message += @"The console application can be launched from the command line with two or three arguments. If you specify folders, the first argument is the folder containing the C++ files that you wish to convert and the second argument is the folder that the converted files will be written to. If you specify files, the first argument is the file that you wish to convert and the second argument is the path of the converted C# file.";
            else if (ConversionDirection.CPlusToJava)
                message += @"The console application can be launched from the command line with two or three arguments. If you specify folders, the first argument is the folder containing the C++ files that you wish to convert and the second argument is the folder that the converted files will be written to. If you specify files, the first argument is the file that you wish to convert and the second argument is the path of the converted Java file.";
            else if (ConversionDirection.CPlusToPython)
                message += @"The console application can be launched from the command line with two or three arguments. If you specify folders, the first argument is the folder containing the C++ files that you wish to convert and the second argument is the folder that the converted files will be written to. If you specify files, the first argument is the file that you wish to convert and the second argument is the path of the converted Python file.";
            else if (ConversionDirection.CSharpToVB)
                message += @"The console application can be launched from the command line with one, two, or three arguments. If only one argument is specified, it is interpreted as the name of one of your custom project conversion groups. If two arguments are specified, the first argument is either a C# project file, solution file, folder, or file that you wish to convert, and the second argument is the folder that the converted VB project will be written to or the path of the converted file for the single file conversion case.";
            else if (ConversionDirection.VBToCSharp)
                message += @"The console application can be launched from the command line with one, two, or three arguments. If only one argument is specified, it is interpreted as the name of one of your custom project conversion groups. If two arguments are specified, the first argument is either a VB project file, solution file, folder, or file that you wish to convert, and the second argument is the folder that the converted C# project will be written to or the path of the converted file for the single file conversion case.";
            else if (ConversionDirection.CSharpToJava)
                message += @"The console application can be launched from the command line with one, two, or three arguments. If only one argument is specified, it is interpreted as the name of one of your custom project conversion groups. If two arguments are specified, the first argument is either a C# project file, folder, or file that you wish to convert, and the second argument is the folder that the converted Java files will be written to or the path of the converted file for the single file conversion case.";
            else if (ConversionDirection.CSharpToCPlus)
                message += @"The console application can be launched from the command line with one, two, or three arguments. If only one argument is specified, it is interpreted as the name of one of your custom project conversion groups. If two arguments are specified, the first argument is either a C# project file, folder, or file that you wish to convert, and the second argument is the folder that the converted C++ files will be written to or the path of the converted file for the single file conversion case.";
            else if (ConversionDirection.CSharpToPython)
                message += @"The console application can be launched from the command line with one, two, or three arguments. If only one argument is specified, it is interpreted as the name of one of your custom project conversion groups. If two arguments are specified, the first argument is either a C# project file, folder, or file that you wish to convert, and the second argument is the folder that the converted Python files will be written to or the path of the converted file for the single file conversion case.";

            // The examples come from ConsoleConverterInfo and always go last, after a blank line.
            message += "\n\n" + ConsoleConverterInfo.CommandLineExamples;

            // The dialog is modal to the main window and reuses its title. The handler resumes
            // only when the help window closes.
            await new winHelp(Title, @message).ShowDialog(this);

        }

        private async void Upgrade_Click(object sender, RoutedEventArgs e)
        {
            // The registration dialog decides the outcome. Only when it sets Proceed does the
            // edition change; closing it otherwise leaves everything as it was.
            winRegDetails regDetails = new();
            await regDetails.ShowDialog(this);
            if (regDetails.Proceed)
            {
                // Revert to the Pro Edition.
                EditionInfo.IsFreeEdition = false;
                // Runs after the flag changes, in the same order as RevertToFreeEdition, so the
                // menus and caption are rebuilt for the new edition.
                CustomizeMenuForEdition();
                SetMainCaption();
            }
        }

        private async void SourceFont_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is seeded with the current family name and the size truncated to an int,
            // so a size of 12.5 is offered as 12.
            winFontDialog fontDialog = new(@"Source Font", txtSnippetSource.FontFamily.Name, (int)txtSnippetSource.FontSize);
            await fontDialog.ShowDialog(this);

            // An empty selected name counts as a cancel, leaving the font and the saved settings
            // untouched.
            if (fontDialog._selectedFontName.Length > 0)
            {
                txtSnippetSource.FontFamily = new FontFamily(fontDialog._selectedFontName);
                txtSnippetSource.FontSize = fontDialog._selectedFontSize;
                // The font is applied to the box before it is saved. The source and output fonts
                // are stored separately, through SaveSourceFont and SaveOutputFont.
                UserSettings.SaveSourceFont(fontDialog._selectedFontName, fontDialog._selectedFontSize);
            }
        }

        private async void OutputFont_Click(object sender, RoutedEventArgs e)
        {
            winFontDialog fontDialog = new(@"Output Font", txtSnippetOutput.FontFamily.Name, (int)txtSnippetOutput.FontSize);
            await fontDialog.ShowDialog(this);

            // Same cancel rule as the source font: an empty name changes nothing.
            if (fontDialog._selectedFontName.Length > 0)
            {
                txtSnippetOutput.FontFamily = new FontFamily(fontDialog._selectedFontName);
                txtSnippetOutput.FontSize = fontDialog._selectedFontSize;
                UserSettings.SaveOutputFont(fontDialog._selectedFontName, fontDialog._selectedFontSize);
            }
        }

        /// <summary>
        /// Selects the whole text of the box whose context menu was used. The focus and pointer
        /// handlers below keep only that box's menu enabled.
        /// </summary>
        private void ctxSourceSelectAll_Click(object sender, RoutedEventArgs e)
        {
            txtSnippetSource.SelectAll();
        }

        private void ctxOutputSelectAll_Click(object sender, RoutedEventArgs e)
        {
            txtSnippetOutput.SelectAll();
        }

        /// <summary>
        /// The debugger does not step into this method. It is the reverse of a successful upgrade:
        /// it sets the free flag, then refreshes the menus and caption in the same order.
        /// </summary>
        [DebuggerHidden]
        public void RevertToFreeEdition()
        {
            EditionInfo.IsFreeEdition = true;
            CustomizeMenuForEdition();
            SetMainCaption();
        }

        private async void mnuEULA_Click(object sender, RoutedEventArgs e)
        {
            // Shows the agreement window modally over the main window.
            await new winEUA(true).ShowDialog(this);
        }

        private async void cmdInsertFile_Click(object sender, RoutedEventArgs e)
        {
            // The async void wrapper lets the click event await the Task-returning helper.
            await InsertFileClick();
        }

        private async void cmdConvertSnippet_Click(object sender, RoutedEventArgs e)
        {
            // Conversion itself is done by SnippetConvert; this handler only awaits it.
            await SnippetConvert();
        }

        private async void cmdSaveSnippet_Click(object sender, RoutedEventArgs e)
        {
            // Saving is done by SaveSnippetClick; this handler only awaits it.
            await SaveSnippetClick();
        }

        private void txtSnippetSource_TextChanged(object? sender, global::Avalonia.Controls.TextChangedEventArgs e)
        {
            // Changes raised before the window has loaded are ignored, so text set during startup
            // neither enables actions nor marks the source as edited.
            if (!IsLoaded)
                return;

            EnableSourceCodeActions();

            // Stays true once set; it records that the source changed at least once after loading.
            _sourceTextChangedAtLeastOnce = true;

            // Don't dare disable the undo button because the FindAndReplaceAll operation uses the undo stack.
            mnuUndo.IsEnabled = true;
            // The menu-bar Undo and the context-menu Undo are enabled together so both entries
            // stay in step.
            ctxSourceUndo.IsEnabled = true;
        }

        private void txtSnippetSource_GotFocus(object? sender, global::Avalonia.Input.GotFocusEventArgs e)
        {
            // Remembers which snippet box was focused last; the output box's focus handler sets
            // this back to false.
            _lastFocusWasSnippetSource = true;

            // Only one context menu is enabled at a time: enabling this box's menu disables the
            // other one.
            txtSnippetSource.ContextMenu.IsEnabled = true;
            txtSnippetOutput.ContextMenu.IsEnabled = false;
        }

        /// <summary>
        /// Switches the context menus exactly as the focus handler does, but leaves
        /// _lastFocusWasSnippetSource alone, because hovering does not move focus.
        /// </summary>
        private void txtSnippetSource_PointerEntered(object? sender, global::Avalonia.Input.PointerEventArgs e)
        {
            // This was necessary since we couldn't get the context menu to come up without getting focus first.
            txtSnippetSource.ContextMenu.IsEnabled = true;
            txtSnippetOutput.ContextMenu.IsEnabled = false;
        }

        private void txtSnippetOutput_GotFocus(object? sender, global::Avalonia.Input.GotFocusEventArgs e)
        {
            // Marks the output box as last focused, so later code that reads this flag treats the
            // output as the active box.
            _lastFocusWasSnippetSource = false;

            txtSnippetOutput.ContextMenu.IsEnabled = true;
            txtSnippetSource.ContextMenu.IsEnabled = false;
        }

        /// <summary>
        /// The output-side counterpart of the source pointer handler: it enables only the output
        /// menu and keeps the focus flag unchanged.
        /// </summary>
        private void txtSnippetOutput_PointerEntered(object? sender, global::Avalonia.Input.PointerEventArgs e)
        {
            // This was necessary since we couldn't get the context menu to come up without getting focus first.
            txtSnippetOutput.ContextMenu.IsEnabled = true;
            txtSnippetSource.ContextMenu.IsEnabled = false;
        }
    }
}
