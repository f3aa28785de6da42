/*
 * Holds the converter's formatting and renaming options as static properties that read and write
 * AppCore.OptionsSettings by string key on every access, and carries the line-breaking passes that
 * apply those options to one line of output code. RunFormattingOptions takes a line by ref plus
 * the list of output lines, and runs the control-structure, parameter, argument and
 * string-concatenation passes in that order. Each pass may shorten the line in place and insert
 * continuation lines after actionIndex. The Example methods write caller-chosen settings to the
 * store, format a fixed sample line and then write the previous values back. OptionValues
 * re-exposes these members under further names.
 */
#nullable disable
using System;
using System.Collections.Generic;

namespace OptionDeclarations
{
    /// <summary>
    /// Has no instance state of its own: every option lives in the settings store, so a value
    /// written through any property, or through an OptionValues alias of it, is what the next read
    /// returns. The formatting passes read the stored values at the moment they run.
    /// </summary>
    public static class BaseOptions
    {
        #region PROGRAM OPTIONS

        /// <summary>
        /// The three headers are computed once, when the class is first initialized, from the
        /// upper-cased product name followed by a fixed label, so a later change to the product
        /// name does not reach them. They are the defaults and the empty-value fallbacks of
        /// NoteMessage, WarningMessage and TaskMessage.
        /// </summary>
        internal static readonly string NOTE_HEADER = AppCore.CurrentProductName.ToUpper() + " NOTE: ";

        internal static readonly string WARNING_HEADER = AppCore.CurrentProductName.ToUpper() + " WARNING: ";

        internal static readonly string TASK_HEADER = AppCore.CurrentProductName.ToUpper() + " TASK: ";


        /// <summary>
        /// Each PROG_OPTION constant is the store key of the property that follows it. Changing a
        /// key string means values saved under the old key are no longer read.
        /// </summary>
        private const string PROG_OPTION_ADD_TO_TOP_OF_CONVERTED_FILES = "add_to_top_of_files";
        public static string AddToTopOfConvertedFiles
        {
            // An empty string is passed as the read's default, so no text is added when nothing
            // has been stored.
            get => AppCore.OptionsSettings.ReadStringValue(PROG_OPTION_ADD_TO_TOP_OF_CONVERTED_FILES, "");
            set
            {
                // Unless it is empty, the stored text always ends with "\r\n". For example, "//
                // header" is stored as "// header\r\n", while "// header\r\n" and "" are stored
                // unchanged. A null value cannot be handled, because Length is read directly.
                if (value.Length == 0 || value.EndsWith("\r\n"))
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_ADD_TO_TOP_OF_CONVERTED_FILES, value);
                else
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_ADD_TO_TOP_OF_CONVERTED_FILES, value + "\r\n");
            }
        }

        private const string PROG_OPTION_KEEP_CONSOLE_OPEN = "keep_console_open";
        /// <summary>
        /// The second argument of each Read call is the default; here it is true. The bool and int
        /// properties below follow the same pattern of a key constant plus a default passed to the
        /// read.
        /// </summary>
        public static bool KeepConsoleOpen { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_KEEP_CONSOLE_OPEN, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_KEEP_CONSOLE_OPEN, value); }

        private const string PROG_OPTION_SLASH_N_LINE_ENDINGS = "slash_n_line_endings";
        /// <summary>
        /// False is passed as the default, as it is for CopyNonCodeFilesInFolderConversion and for
        /// most break switches below, so these switches start off.
        /// </summary>
        public static bool SlashNLineEndings { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_SLASH_N_LINE_ENDINGS, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_SLASH_N_LINE_ENDINGS, value); }

        private const string PROG_OPTION_COPY_NON_CODE_FILES_IN_FOLDER_CONVERSION = "copy_non_code_files_in_folder_conversion";
        public static bool CopyNonCodeFilesInFolderConversion { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_COPY_NON_CODE_FILES_IN_FOLDER_CONVERSION, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_COPY_NON_CODE_FILES_IN_FOLDER_CONVERSION, value); }
        #endregion PROGRAM OPTIONS

        #region CONVERSION OPTIONS

        private const string PROG_OPTION_NOTE_MESSAGE = "note_message";
        public static string NoteMessage
        {
            // When nothing is stored, the getter returns NOTE_HEADER.
            get => AppCore.OptionsSettings.ReadStringValue(PROG_OPTION_NOTE_MESSAGE, NOTE_HEADER);
            set
            {
                // An empty value is not stored as empty; NOTE_HEADER is stored in its place. The
                // prefix can therefore be reset to the header but never cleared. A null value
                // cannot be handled, because Length is read directly.
                if (value.Length > 0)
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_NOTE_MESSAGE, value);
                else
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_NOTE_MESSAGE, NOTE_HEADER);
            }
        }

        private const string PROG_OPTION_WARNING_MESSAGE = "warning_message";
        public static string WarningMessage
        {
            // When nothing is stored, the getter returns WARNING_HEADER.
            get => AppCore.OptionsSettings.ReadStringValue(PROG_OPTION_WARNING_MESSAGE, WARNING_HEADER);
            set
            {
                // Same rule as NoteMessage: an empty value stores WARNING_HEADER instead.
                if (value.Length > 0)
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_WARNING_MESSAGE, value);
                else
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_WARNING_MESSAGE, WARNING_HEADER);
            }
        }

        private const string PROG_OPTION_TASK_MESSAGE = "task_message";
        public static string TaskMessage
        {
            // When nothing is stored, the getter returns TASK_HEADER.
            get => AppCore.OptionsSettings.ReadStringValue(PROG_OPTION_TASK_MESSAGE, TASK_HEADER);
            set
            {
                // Same rule as NoteMessage: an empty value stores TASK_HEADER instead.
                if (value.Length > 0)
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_TASK_MESSAGE, value);
                else
                    AppCore.OptionsSettings.WriteValue(PROG_OPTION_TASK_MESSAGE, TASK_HEADER);
            }
        }


        private const string PROG_OPTION_TAB_SIZE = "tab_size";
        /// <summary>
        /// The default is 4. Besides storing the value, the setter passes it to
        /// BaseCodeFormatter.SetTabSize, so the formatter's indentation follows the option. Writing
        /// the key straight to the store would skip that second step.
        /// </summary>
        public static int TabSize { get => AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_TAB_SIZE, 4); set { AppCore.OptionsSettings.WriteValue(PROG_OPTION_TAB_SIZE, value); BaseCodeFormatter.SetTabSize(value); } }

        private const string PROG_OPTION_LEADING_WHITE_SPACE_TABS = "leading_white_space_tabs";
        public static bool LeadingWhiteSpaceTabs
        {
            get
            {
                // Only the default depends on the language: false for Python, true for every other
                // language. A value stored explicitly is returned whatever the language is, and
                // the setter writes without checking the language.
                if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                    return AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_LEADING_WHITE_SPACE_TABS, false);
                else
                    return AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_LEADING_WHITE_SPACE_TABS, true);
            }
            set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_LEADING_WHITE_SPACE_TABS, value);
        }


        private const string PROG_OPTION_RENAMINGS_TOKEN = "renaming_token";
        public static string RenamingsToken
        {
            // The default "_Conflict" is the text that ConvertPascalCaseNameFormat joins to a name
            // that needs renaming.
            get => AppCore.OptionsSettings.ReadStringValue(PROG_OPTION_RENAMINGS_TOKEN, "_Conflict");
            set
            {
                string temp = value;
                // An empty token is replaced by "_Conflict" before it is stored, so the joined
                // text always adds something to a name. The token's name format is not checked
                // here.
                if (temp.Length == 0)
                    temp = "_Conflict";
                AppCore.OptionsSettings.WriteValue(PROG_OPTION_RENAMINGS_TOKEN, temp);
            }
        }

        private const string PROG_OPTION_RENAMING_SUFFIX = "renaming_suffix";
        /// <summary>
        /// True puts the token after the name and false puts it before the name; see
        /// ConvertPascalCaseNameFormat.
        /// </summary>
        public static bool RenamingSuffix { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_RENAMING_SUFFIX, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_RENAMING_SUFFIX, value); }


        public static bool IsValidMemberOrFunctionOrTypeNameFormat(string name)
        {
            // The length test comes first, so an empty name is rejected without calling
            // BaseCodeFormatter.IsValidNameFormat.
            return name.Length > 0 && BaseCodeFormatter.IsValidNameFormat(name);
        }


        /// <summary>
        /// Builds the renamed form of a conflicting name from RenamingsToken and RenamingSuffix.
        /// For class, method and local names, BaseCodeFormatter may then replace that form with a
        /// fully qualified name when its lookup succeeds. pascalCase is only passed on to the class
        /// and method lookups; this method changes no letter case. RenameType.Field and
        /// RenameType.None get no lookup, so their result is just the token joined to the name.
        /// </summary>
        internal static string ConvertPascalCaseNameFormat(string name, bool pascalCase, RenameType renameType = RenameType.None)
        {
            string updatedName;
            // With the suffix setting on and the default token, "count" becomes "count_Conflict"
            // and "@class" becomes "class_Conflict". The token is added first, and then a leading
            // '@' is dropped from the joined result.
            if (RenamingSuffix)
            {
                updatedName = name + RenamingsToken.ToString();
                if (updatedName.StartsWith('@'))
                    updatedName = updatedName.Substring(1);
            }
            else
            {
                // With the prefix setting, the '@' is dropped before the token goes in front, so
                // "@class" becomes "_Conflictclass" and "count" becomes "_Conflictcount".
                if (name.StartsWith('@'))
                    updatedName = RenamingsToken.ToString() + name.Substring(1);
                else
                    updatedName = RenamingsToken.ToString() + name;
            }

            // The lookups receive the name that already carries the token. When a lookup returns
            // false, the token form is returned unchanged.
            if (renameType != RenameType.None)
            {
                if (renameType == RenameType.Class)
                {
                    if (BaseCodeFormatter.TryGetFullyQualifiedType(updatedName, pascalCase, out string fullyQualifiedName))
                        updatedName = fullyQualifiedName;
                }
                else if (renameType == RenameType.Method)
                {
                    if (BaseCodeFormatter.TryGetFullyQualifiedMethod(updatedName, pascalCase, out string fullyQualifiedName))
                        updatedName = fullyQualifiedName;
                }
                else if (renameType == RenameType.Local)
                {
                    if (BaseCodeFormatter.TryGetFullyQualifiedLocal(updatedName, out string fullyQualifiedName))
                        updatedName = fullyQualifiedName;
                }
            }
            return updatedName;
        }


        /// <summary>
        /// Gives the name a method should take. With automatic conflict renaming on, the caller's
        /// renamedName goes through ConvertPascalCaseNameFormat with a method lookup; if
        /// renamedName is empty, the original name is used instead. With automatic renaming off, a
        /// non-empty renamedName is returned as given, and otherwise the result is the empty
        /// string, meaning no new name was produced.
        /// </summary>
        public static string ConvertMethodName(string name, string renamedName, bool pascalCase, bool automaticRenamingConflicts)
        {
            if (automaticRenamingConflicts)
            {
                if (renamedName.Length > 0)
                    return ConvertPascalCaseNameFormat(renamedName, pascalCase, RenameType.Method);
                return ConvertPascalCaseNameFormat(name, pascalCase, RenameType.Method);
            }
            if (renamedName.Length > 0)
                return renamedName;
            return "";
        }

        /// <summary>
        /// Same rule as ConvertMethodName, but pascalCase is always false and the local-name lookup
        /// is used, which takes no casing flag.
        /// </summary>
        public static string ConvertLocalName(string name, string renamedName, bool automaticRenamingConflicts)
        {
            if (automaticRenamingConflicts)
            {
                if (renamedName.Length > 0)
                    return ConvertPascalCaseNameFormat(renamedName, false, RenameType.Local);
                return ConvertPascalCaseNameFormat(name, false, RenameType.Local);
            }
            if (renamedName.Length > 0)
                return renamedName;
            return "";
        }


        /// <summary>
        /// Same rule as ConvertMethodName, but with RenameType.Field. ConvertPascalCaseNameFormat
        /// does no lookup for fields, so the result is only the token joined to the chosen name.
        /// </summary>
        public static string ConvertFieldName(string name, string renamedName, bool pascalCase, bool automaticRenamingConflicts)
        {
            if (automaticRenamingConflicts)
            {
                if (renamedName.Length > 0)
                    return ConvertPascalCaseNameFormat(renamedName, pascalCase, RenameType.Field);
                return ConvertPascalCaseNameFormat(name, pascalCase, RenameType.Field);
            }
            if (renamedName.Length > 0)
                return renamedName;
            return "";
        }
        #endregion CONVERSION OPTIONS

        #region STRING LITERAL BREAKING

        private const string PROG_OPTION_BREAK_STRING_CONCATENATION = "break_string_concatenation";
        /// <summary>
        /// Off by default. When on, FormatStringConcatenation splits lines at a '+' that joins
        /// string literals.
        /// </summary>
        public static bool BreakStringConcatenation { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_STRING_CONCATENATION, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_STRING_CONCATENATION, value); }

        private const string PROG_OPTION_BREAK_STRING_CONCATENATION_WITH_OPERATOR_AT_START = "break_string_concatenation_with_operator_at_start";
        /// <summary>
        /// Defaults to true, which starts each continuation line with the '+'. False leaves the '+'
        /// at the end of the previous line.
        /// </summary>
        public static bool BreakStringConcatenationWithOperatorAtStart { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_STRING_CONCATENATION_WITH_OPERATOR_AT_START, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_STRING_CONCATENATION_WITH_OPERATOR_AT_START, value); }

        private const string PROG_OPTION_BREAK_STRING_CONCATENATION_MINIMUM_LINE_LENGTH = "break_string_concatenation_minimum_line_length";
        /// <summary>
        /// Lines shorter than this (30 by default) are never split by FormatStringConcatenation.
        /// The test uses the whole line's length, including any leading whitespace in text.
        /// </summary>
        public static int BreakStringConcatenation_MinimumLineLength { get => AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_STRING_CONCATENATION_MINIMUM_LINE_LENGTH, 30); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_STRING_CONCATENATION_MINIMUM_LINE_LENGTH, value); }

        /// <summary>
        /// Produces a preview of the string-concatenation options. The caller's three values are
        /// written to the store, a sample assignment with five literals in the current language
        /// goes through the full RunFormattingOptions pass, and the saved values are written back
        /// before the multi-line result is returned. Every other formatting switch keeps its stored
        /// value, so those switches can change the preview as well.
        /// </summary>
        public static string ExampleBreakStringConcatenation(bool breakAdditionsAndStringLiterals, bool breakAtStart, int minimumLineLength)
        {
            string test;
            // The VB.NET sample joins its literals with '&' and the Python sample has no closing
            // semicolon; every other language gets a C-style statement.
            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.VBNET)
                test = "test = \"literal1\" & \"literal2\" & \"literal3\" & \"literal4\" & \"literal5\"";
            else if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                test = "test = \"literal1\" + \"literal2\" + \"literal3\" + \"literal4\" + \"literal5\"";
            else
                test = "test = \"literal1\" + \"literal2\" + \"literal3\" + \"literal4\" + \"literal5\";";

            // The list starts with the sample itself at index 0, matching the actionIndex of 0
            // passed below, so lines produced by the passes are inserted from index 1 on.
            List<string> processedItems = new() { test };

            //save off the original conversion options and then use the new options
            bool originalBreakAdditionsAndStringLiterals = BreakStringConcatenation;
            bool originalBreakAtStart = BreakStringConcatenationWithOperatorAtStart;
            int originalMinimumLineLength = BreakStringConcatenation_MinimumLineLength;
            // The passes read their options from the store rather than taking parameters, so the
            // preview values have to be written there before the run.
            BreakStringConcatenation = breakAdditionsAndStringLiterals;
            BreakStringConcatenationWithOperatorAtStart = breakAtStart;
            BreakStringConcatenation_MinimumLineLength = minimumLineLength;

            // test comes back as the shortened first line, and any continuation lines sit in
            // processedItems after index 0.
            RunFormattingOptions(ref test, processedItems, 0);

            string example = test;
            // Index 0 still holds the unformatted sample, so the loop starts at 1. It joins the
            // formatted first line with each inserted line using "\r\n".
            for (int i = 1; i < processedItems.Count; i++)
                example += ("\r\n" + processedItems[i]);

            //set the original conversion options back
            BreakStringConcatenation = originalBreakAdditionsAndStringLiterals;
            BreakStringConcatenationWithOperatorAtStart = originalBreakAtStart;
            BreakStringConcatenation_MinimumLineLength = originalMinimumLineLength;

            return example;
        }

        #endregion STRING LITERAL BREAKING

        #region STATEMENT BREAKING

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES = "break_control_structures";
        /// <summary>
        /// Off by default. The BreakControlStructures settings steer
        /// AddNewLinesToControlStructureStatements, which breaks if, else if, while and do-while
        /// conditions at &amp;&amp; and ||.
        /// </summary>
        public static bool BreakControlStructures { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES, value); }

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES_LOGICAL_OPERATORS_AT_START = "break_control_structures_logical_ops_at_start";
        /// <summary>
        /// Defaults to true, so each continuation line begins with its operator, as in "&amp;&amp;
        /// condition2". False ends the previous line with the operator instead.
        /// </summary>
        public static bool BreakControlStructures_LogicalOperatorsAtStart { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_LOGICAL_OPERATORS_AT_START, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_LOGICAL_OPERATORS_AT_START, value); }

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES_FIRST_CONDITION_ON_NEW_LINE = "break_control_structures_first_condition_on_new_line";
        /// <summary>
        /// When on, the text through '(' stays alone on the first line and every condition moves to
        /// an indented line of its own.
        /// </summary>
        public static bool BreakControlStructures_FirstConditionOnNewLine { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_FIRST_CONDITION_ON_NEW_LINE, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_FIRST_CONDITION_ON_NEW_LINE, value); }

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES_CLOSING_PARENTHESES_ON_NEW_LINE = "break_control_structures_closing_parenthesis_on_new_line";
        /// <summary>
        /// When on, the closing ')' gets a line of its own instead of ending the last condition's
        /// line.
        /// </summary>
        public static bool BreakControlStructures_ClosingParenthesisOnNewLine { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_CLOSING_PARENTHESES_ON_NEW_LINE, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_CLOSING_PARENTHESES_ON_NEW_LINE, value); }

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES_INDENT_CLOSING_PARENTHESES = "break_control_structures_indent_closing_parenthesis";
        /// <summary>
        /// Defaults to true: the separate ')' line gets one FormatTabSize more than the statement's
        /// own indentation.
        /// </summary>
        public static bool BreakControlStructures_IndentClosingParenthesis { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_INDENT_CLOSING_PARENTHESES, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_INDENT_CLOSING_PARENTHESES, value); }

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES_MINIMUM_CONDITIONS = "break_control_structures_minimum_conditions";
        /// <summary>
        /// Defaults to 2 conditions. How this combines with the line-length limit is decided by
        /// BreakControlStructures_RequireBoth.
        /// </summary>
        public static int BreakControlStructures_MinimumConditions { get => AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_MINIMUM_CONDITIONS, 2); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_MINIMUM_CONDITIONS, value); }

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES_MINIMUM_LINE_LENGTH = "break_control_structures_minimum_line_length";
        /// <summary>
        /// Defaults to 20 characters, measured on the whole statement line.
        /// </summary>
        public static int BreakControlStructures_MinimumLineLength { get => AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_MINIMUM_LINE_LENGTH, 20); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_MINIMUM_LINE_LENGTH, value); }

        private const string PROG_OPTION_BREAK_CONTROL_STRUCTURES_REQUIRE_BOTH = "break_control_structures_require_both_conditions";
        /// <summary>
        /// Defaults to true, and a statement is then broken only when it meets both the minimum
        /// length and the minimum condition count. False accepts either a long enough statement
        /// with two or more conditions, or any statement that reaches the minimum condition count.
        /// For example, with false and a minimum of 3, a short line with two conditions stays
        /// whole, but a long one is broken.
        /// </summary>
        public static bool BreakControlStructures_RequireBoth { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_REQUIRE_BOTH, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_CONTROL_STRUCTURES_REQUIRE_BOTH, value); }

        /// <summary>
        /// Previews the control-structure options on a fixed VB-style If line. It saves, replaces
        /// and restores the stored settings around one RunFormattingOptions call, the same way
        /// ExampleBreakStringConcatenation does. Only four settings are replaced; the
        /// first-condition, closing-parenthesis and require-both settings keep their stored values.
        /// </summary>
        public static string ExampleBreakControlStructures(bool breakConditions, bool logicalOpsAtStart, int conditionsMinLineLength, int minimumConditions)
        {
            string test = "If One AndAlso Two Then";

            List<string> processedItems = new() { test };

            //save off the original conversion options and then use the new options
            bool originalBreakConditions = BreakControlStructures;
            bool originalLogicalOpsAtStart = BreakControlStructures_LogicalOperatorsAtStart;
            int originalConditionMinimumConditions = BreakControlStructures_MinimumConditions;
            int originalMinimumLineLength = BreakControlStructures_MinimumLineLength;
            BreakControlStructures = breakConditions;
            BreakControlStructures_LogicalOperatorsAtStart = logicalOpsAtStart;
            BreakControlStructures_MinimumConditions = conditionsMinLineLength;
            BreakControlStructures_MinimumLineLength = minimumConditions;

            RunFormattingOptions(ref test, processedItems, 0);

            // The result is assembled as in ExampleBreakStringConcatenation: the formatted first
            // line, then each inserted line after "\r\n".
            string example = test;
            for (int i = 1; i < processedItems.Count; i++)
                example += ("\r\n" + processedItems[i]);

            //set the original conversion options back
            BreakControlStructures = originalBreakConditions;
            BreakControlStructures_LogicalOperatorsAtStart = originalLogicalOpsAtStart;
            BreakControlStructures_MinimumConditions = originalConditionMinimumConditions;
            BreakControlStructures_MinimumLineLength = originalMinimumLineLength;

            return example;
        }


        /// <summary>
        /// Python variant of the preview. It follows the same save, run and restore sequence and
        /// also replaces the first-condition, closing-parenthesis and indent settings, using a
        /// fixed Python if line.
        /// </summary>
        public static string ExampleBreakControlStructuresPython(bool breakConditions, bool logicalOpsAtStart, bool firstConditionOnNewLine, bool closingParenthesisOnNewLine, bool indentClosingParenthesis, int conditionsMinLineLength, int minimumConditions)
        {
            string test = "if condition1 and condition2:";

            List<string> processedItems = new() { test };

            //save off the original conversion options and then use the new options
            bool originalBreakConditions = BreakControlStructures;
            bool originalLogicalOpsAtStart = BreakControlStructures_LogicalOperatorsAtStart;
            bool originalBreakControlStructures_FirstConditionOnNewLine = BreakControlStructures_FirstConditionOnNewLine;
            bool originalBreakControlStructures_ClosingParenthesisOnNewLine = BreakControlStructures_ClosingParenthesisOnNewLine;
            bool originalBreakControlStructures_IndentClosingParenthesis = BreakControlStructures_IndentClosingParenthesis;
            int originalConditionMinimumConditions = BreakControlStructures_MinimumConditions;
            int originalMinimumLineLength = BreakControlStructures_MinimumLineLength;
            BreakControlStructures = breakConditions;
            BreakControlStructures_LogicalOperatorsAtStart = logicalOpsAtStart;
            BreakControlStructures_FirstConditionOnNewLine = firstConditionOnNewLine;
            BreakControlStructures_ClosingParenthesisOnNewLine = closingParenthesisOnNewLine;
            BreakControlStructures_IndentClosingParenthesis = indentClosingParenthesis;
            BreakControlStructures_MinimumConditions = conditionsMinLineLength;
            BreakControlStructures_MinimumLineLength = minimumConditions;

            RunFormattingOptions(ref test, processedItems, 0);

            string example = test;
            for (int i = 1; i < processedItems.Count; i++)
                example += ("\r\n" + processedItems[i]);

            //set the original conversion options back
            BreakControlStructures = originalBreakConditions;
            BreakControlStructures_LogicalOperatorsAtStart = originalLogicalOpsAtStart;
            BreakControlStructures_FirstConditionOnNewLine = originalBreakControlStructures_FirstConditionOnNewLine;
            BreakControlStructures_ClosingParenthesisOnNewLine = originalBreakControlStructures_ClosingParenthesisOnNewLine;
            BreakControlStructures_IndentClosingParenthesis = originalBreakControlStructures_IndentClosingParenthesis;
            BreakControlStructures_MinimumConditions = originalConditionMinimumConditions;
            BreakControlStructures_MinimumLineLength = originalMinimumLineLength;

            return example;
        }


        /// <summary>
        /// C-style variant of the preview, run on "if (condition1 &amp;&amp; condition2)", a line
        /// of 29 characters. OptionValues.GetControlStatementsExample calls this variant. With
        /// breaking on, operators at start, the other layout switches off, the other break switches
        /// off, and stored length and condition limits of at most 29 and 2, the result is "if
        /// (condition1" followed by an indented "&amp;&amp; condition2)".
        /// </summary>
        public static string ExampleBreakControlStructuresCPlusPlus(bool breakConditions, bool logicalOpsAtStart, bool firstConditionOnNewLine, bool closingParenthesisOnNewLine, bool indentClosingParenthesis, int conditionsMinLineLength, int minimumConditions)
        {
            string test = "if (condition1 && condition2)";

            List<string> processedItems = new() { test };

            //save off the original conversion options and then use the new options
            bool originalBreakConditions = BreakControlStructures;
            bool originalLogicalOpsAtStart = BreakControlStructures_LogicalOperatorsAtStart;
            bool originalFirstConditionOnNewLine = BreakControlStructures_FirstConditionOnNewLine;
            bool originalClosingParenthesisOnNewLine = BreakControlStructures_ClosingParenthesisOnNewLine;
            bool originalIndentClosingParenthesis = BreakControlStructures_IndentClosingParenthesis;
            int originalConditionMinimumConditions = BreakControlStructures_MinimumConditions;
            int originalMinimumLineLength = BreakControlStructures_MinimumLineLength;
            BreakControlStructures = breakConditions;
            BreakControlStructures_LogicalOperatorsAtStart = logicalOpsAtStart;
            BreakControlStructures_FirstConditionOnNewLine = firstConditionOnNewLine;
            BreakControlStructures_ClosingParenthesisOnNewLine = closingParenthesisOnNewLine;
            BreakControlStructures_IndentClosingParenthesis = indentClosingParenthesis;
            BreakControlStructures_MinimumConditions = conditionsMinLineLength;
            BreakControlStructures_MinimumLineLength = minimumConditions;

            RunFormattingOptions(ref test, processedItems, 0);

            string example = test;
            for (int i = 1; i < processedItems.Count; i++)
                example += ("\r\n" + processedItems[i]);

            //set the original conversion options back
            BreakControlStructures = originalBreakConditions;
            BreakControlStructures_LogicalOperatorsAtStart = originalLogicalOpsAtStart;
            BreakControlStructures_FirstConditionOnNewLine = originalFirstConditionOnNewLine;
            BreakControlStructures_ClosingParenthesisOnNewLine = originalClosingParenthesisOnNewLine;
            BreakControlStructures_IndentClosingParenthesis = originalIndentClosingParenthesis;
            BreakControlStructures_MinimumConditions = originalConditionMinimumConditions;
            BreakControlStructures_MinimumLineLength = originalMinimumLineLength;

            return example;
        }


        private const string PROG_OPTION_BREAK_METHOD_DECLARATIONS_ON_PARAMETERS = "break_method_declarations_on_parameters";
        /// <summary>
        /// Off by default. The BreakMethods settings steer FormatMethodParameters, which splits the
        /// parameter lists of declarations.
        /// </summary>
        public static bool BreakMethods { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_ON_PARAMETERS, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_ON_PARAMETERS, value); }

        private const string PROG_OPTION_BREAK_METHOD_DECLARATIONS_FIRST_PARAMETER_ON_NEW_LINE = "break_method_declarations_first_item_on_new_line";
        /// <summary>
        /// When on, the declaration keeps only its text through '(' and every parameter goes to a
        /// continuation line. When off, the first parameter stays on the first line.
        /// </summary>
        public static bool BreakMethods_FirstParameterOnNewLine { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_FIRST_PARAMETER_ON_NEW_LINE, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_FIRST_PARAMETER_ON_NEW_LINE, value); }

        private const string PROG_OPTION_BREAK_METHOD_DECLARATIONS_CLOSING_PARENTHESES_ON_NEW_LINE = "break_method_declarations_closing_parenthesis_on_new_line";
        /// <summary>
        /// When on, the last continuation line holds only parameters, and ')' together with any
        /// following text gets a line of its own.
        /// </summary>
        public static bool BreakMethods_ClosingParenthesisOnNewLine { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_CLOSING_PARENTHESES_ON_NEW_LINE, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_CLOSING_PARENTHESES_ON_NEW_LINE, value); }

        private const string PROG_OPTION_BREAK_METHOD_DECLARATIONS_INDENT_CLOSING_PARENTHESES = "break_method_declarations_indent_closing_parenthesis";
        /// <summary>
        /// Defaults to true: that separate ')' line gets one FormatTabSize past the declaration's
        /// indentation, or two for Python when the first parameter is on a new line.
        /// </summary>
        public static bool BreakMethods_IndentClosingParenthesis { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_INDENT_CLOSING_PARENTHESES, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_INDENT_CLOSING_PARENTHESES, value); }

        private const string PROG_OPTION_BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE = "break_method_declarations_maximum_characters_per_line";
        public static int BreakMethods_MaximumCharactersPerLine
        {
            get
            {
                // This value serves two purposes: a line must be strictly longer than it to be
                // considered at all, and it is the width within which parameters are packed onto
                // one continuation line. Only the default depends on the language: 20 for Python
                // and 30 otherwise.
                if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                    return AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE, 20);
                return AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE, 30);
            }
            set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_MAXIMUM_CHARACTERS_PER_LINE, value);
        }


        private const string PROG_OPTION_BREAK_METHOD_DECLARATIONS_MINIMUM_ITEMS = "break_method_declarations_minimum_items";
        /// <summary>
        /// A parameter list is broken only when it has more than one item and at least this many
        /// items. The default is 2.
        /// </summary>
        public static int BreakMethods_MinimumItems { get => AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_MINIMUM_ITEMS, 2); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_DECLARATIONS_MINIMUM_ITEMS, value); }


        /// <summary>
        /// Previews the declaration options on a two-parameter method header in the current
        /// language, using the same save, run and restore sequence as the other Example methods.
        /// </summary>
        public static string ExampleBreakMethodDeclarations(bool breakParameters, bool firstParameterOnNewLine, bool closingParenthesisOnNewLine, bool indentClosingParenthesis, int parametersMinMethodLength, int minimumParameters)
        {
            string part1;
            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.VBNET)
                part1 = "Sub method(parameterOne As Foo, parameterTwo As Bar)";
            else if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                part1 = "def method(parameterOne, parameterTwo):";
            else
                part1 = "void method(Foo parameterOne, Bar parameterTwo)";

            List<string> processedItems = new() { part1 };

            //save off the original conversion options and then use the new options
            bool originalBreakParameters = BreakMethods;
            bool originalFirstParameterOnNewLine = BreakMethods_FirstParameterOnNewLine;
            bool originalClosingParenthesisOnNewLine = BreakMethods_ClosingParenthesisOnNewLine;
            bool originalIndentClosingParenthesis = BreakMethods_IndentClosingParenthesis;
            int originalParametersMinMethodLength = BreakMethods_MinimumItems;
            int originalMinimumParameters = BreakMethods_MaximumCharactersPerLine;
            BreakMethods = breakParameters;
            BreakMethods_FirstParameterOnNewLine = firstParameterOnNewLine;
            BreakMethods_ClosingParenthesisOnNewLine = closingParenthesisOnNewLine;
            BreakMethods_IndentClosingParenthesis = indentClosingParenthesis;
            BreakMethods_MinimumItems = parametersMinMethodLength;
            BreakMethods_MaximumCharactersPerLine = minimumParameters;

            // Formats the sample with the temporarily stored settings. FormatMethodParameters
            // treats the sample as a declaration only if IsCPlusPlusParameter accepts its first
            // parameter, or, for Python, because the sample starts with "def ".
            RunFormattingOptions(ref part1, processedItems, 0);

            string example = part1;
            for (int i = 1; i < processedItems.Count; i++)
                example += ("\r\n" + processedItems[i]);

            //set the original conversion options back
            BreakMethods = originalBreakParameters;
            BreakMethods_FirstParameterOnNewLine = originalFirstParameterOnNewLine;
            BreakMethods_ClosingParenthesisOnNewLine = originalClosingParenthesisOnNewLine;
            BreakMethods_IndentClosingParenthesis = originalIndentClosingParenthesis;
            BreakMethods_MinimumItems = originalParametersMinMethodLength;
            BreakMethods_MaximumCharactersPerLine = originalMinimumParameters;

            return example;
        }

        private const string PROG_OPTION_BREAK_METHOD_CALLS_ON_ARGUMENTS = "break_method_calls_on_arguments";
        /// <summary>
        /// Off by default. The BreakMethodCalls settings steer FormatMethodArguments, which splits
        /// call argument lists using the same packing and closing-parenthesis rules as
        /// declarations.
        /// </summary>
        public static bool BreakMethodCalls { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_CALLS_ON_ARGUMENTS, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_CALLS_ON_ARGUMENTS, value); }

        private const string PROG_OPTION_BREAK_METHOD_CALLS_FIRST_ARGUMENT_ON_NEW_LINE = "break_method_calls_first_item_on_new_line";
        /// <summary>
        /// When on, the call keeps only its text through '(' and every argument goes to a
        /// continuation line.
        /// </summary>
        public static bool BreakMethodCalls_FirstArgumentOnNewLine { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_CALLS_FIRST_ARGUMENT_ON_NEW_LINE, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_CALLS_FIRST_ARGUMENT_ON_NEW_LINE, value); }

        private const string PROG_OPTION_BREAK_METHOD_CALLS_CLOSING_PARENTHESES_ON_NEW_LINE = "break_method_calls_closing_parenthesis_on_new_line";
        public static bool BreakMethodCalls_ClosingParenthesisOnNewLine { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_CALLS_CLOSING_PARENTHESES_ON_NEW_LINE, false); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_CALLS_CLOSING_PARENTHESES_ON_NEW_LINE, value); }

        private const string PROG_OPTION_BREAK_METHOD_CALLS_INDENT_CLOSING_PARENTHESES = "break_method_calls_indent_closing_parenthesis";
        public static bool BreakMethodCalls_IndentClosingParenthesis { get => AppCore.OptionsSettings.ReadBoolValue(PROG_OPTION_BREAK_METHOD_CALLS_INDENT_CLOSING_PARENTHESES, true); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_CALLS_INDENT_CLOSING_PARENTHESES, value); }

        private const string PROG_OPTION_BREAK_METHOD_CALLS_MAXIMUM_CHARACTERS_PER_LINE = "break_method_calls_maximum_characters_per_line";
        /// <summary>
        /// This is both the trigger length and the packing width for argument lines. Its default is
        /// 30 for every language, unlike the declaration width.
        /// </summary>
        public static int BreakMethodCalls_MaximumCharactersPerLine { get => AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_METHOD_CALLS_MAXIMUM_CHARACTERS_PER_LINE, 30); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_CALLS_MAXIMUM_CHARACTERS_PER_LINE, value); }

        private const string PROG_OPTION_BREAK_METHOD_CALLS_MINIMUM_ITEMS = "break_method_calls_minimum_items";
        /// <summary>
        /// Defaults to 2, and lists with a single item are never broken whatever this value is.
        /// </summary>
        public static int BreakMethodCalls_MinimumItems { get => AppCore.OptionsSettings.ReadIntValue(PROG_OPTION_BREAK_METHOD_CALLS_MINIMUM_ITEMS, 2); set => AppCore.OptionsSettings.WriteValue(PROG_OPTION_BREAK_METHOD_CALLS_MINIMUM_ITEMS, value); }


        /// <summary>
        /// Previews call-argument breaking on a two-argument call. The VB.NET and Python samples
        /// have no trailing semicolon.
        /// </summary>
        public static string ExampleBreakMethodCalls(bool breakArguments, bool firstArgumentOnNewLine, bool closingParenthesisOnNewLine, bool indentClosingParenthesis, int argumentsMinMethodCallLength, int minimumArguments)
        {
            string test;
            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.VBNET || BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                test = "method(methodArgumentOne, methodArgumentTwo)";
            else
                test = "method(methodArgumentOne, methodArgumentTwo);";

            List<string> processedItems = new() { test };

            //save off the original conversion options and then use the new options
            bool originalBreakArguments = BreakMethodCalls;
            bool originalFirstArgumentOnNewLine = BreakMethodCalls_FirstArgumentOnNewLine;
            bool originalClosingParenthesisOnNewLine = BreakMethodCalls_ClosingParenthesisOnNewLine;
            bool originalIndentClosingParenthesis = BreakMethodCalls_IndentClosingParenthesis;
            int originalArgumentsMinMethodCallLength = BreakMethodCalls_MinimumItems;
            int originalMinimumArguments = BreakMethodCalls_MaximumCharactersPerLine;
            BreakMethodCalls = breakArguments;
            BreakMethodCalls_FirstArgumentOnNewLine = firstArgumentOnNewLine;
            BreakMethodCalls_ClosingParenthesisOnNewLine = closingParenthesisOnNewLine;
            BreakMethodCalls_IndentClosingParenthesis = indentClosingParenthesis;
            BreakMethodCalls_MinimumItems = argumentsMinMethodCallLength;
            BreakMethodCalls_MaximumCharactersPerLine = minimumArguments;

            RunFormattingOptions(ref test, processedItems, 0);

            string example = test;
            for (int i = 1; i < processedItems.Count; i++)
                example += ("\r\n" + processedItems[i]);

            //set the original conversion options back
            BreakMethodCalls = originalBreakArguments;
            BreakMethodCalls_FirstArgumentOnNewLine = originalFirstArgumentOnNewLine;
            BreakMethodCalls_ClosingParenthesisOnNewLine = originalClosingParenthesisOnNewLine;
            BreakMethodCalls_IndentClosingParenthesis = originalIndentClosingParenthesis;
            BreakMethodCalls_MinimumItems = originalArgumentsMinMethodCallLength;
            BreakMethodCalls_MaximumCharactersPerLine = originalMinimumArguments;

            return example;
        }


        /// <summary>
        /// Runs all four breaking passes on one line in a fixed order: control structures, method
        /// declarations, method calls, then string concatenation. Each pass may shorten text and
        /// insert continuation lines into processedItems. actionIndex is passed by value, so every
        /// pass starts its insertions directly after actionIndex rather than after lines an earlier
        /// pass added. No pass writes text back into the list, so the caller has to keep the
        /// updated text itself.
        /// </summary>
        internal static void RunFormattingOptions(ref string text, List<string> processedItems, int actionIndex)
        {
            // For Python, only a line starting with "def " counts as a declaration. This flag
            // sends such a line to the parameter pass and keeps it out of the argument pass. For
            // other languages the flag is always false, and IsCPlusPlusParameter makes the choice
            // for each list.
            bool isPython = (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON && text.TrimStart().StartsWith("def "));

            AddNewLinesToControlStructureStatements(ref text, processedItems, actionIndex);
            FormatMethodParameters(ref text, processedItems, actionIndex, isPython);
            FormatMethodArguments(ref text, processedItems, actionIndex, isPython);
            FormatStringConcatenation(ref text, processedItems, actionIndex);
        }


        /// <summary>
        /// Splits an if, else if, while or "} while" condition at its top-level &amp;&amp; and ||,
        /// so each condition after the first sits on its own line, indented one FormatTabSize past
        /// the statement. text keeps the part before the first break, and the remaining conditions
        /// and the closing ')' are inserted into processedItems after actionIndex. For example,
        /// with operators at start and the other layout switches off, "if (condition1 &amp;&amp;
        /// condition2)" becomes "if (condition1" followed by an indented "&amp;&amp; condition2)".
        /// </summary>
        private static void AddNewLinesToControlStructureStatements(ref string text, List<string> processedItems, int actionIndex)
        {
            if (BreakControlStructures)
            {
                //the minimum amount of characters to be in the statement
                bool minimumLineLengthRequirementMet = (text.Length >= BreakControlStructures_MinimumLineLength);

                //if both requirements are not needed or the minimum amount of characters is met
                if (!BreakControlStructures_RequireBoth || minimumLineLengthRequirementMet)
                {
                    //if "&&" or "||" is in the statement
                    if (text.Contains("&&") || text.Contains("||"))
                    {
                        // The keyword tests below compare against lower-case prefixes without
                        // spaces, so they rely on this helper's result to match spacing variants
                        // such as "else if (" against "elseif(".
                        string trimmedLowerCaseLeft = BaseCodeFormatter.GetLowerCaseTextWithNoSpaces(text);
                        //control structure statements
                        if (trimmedLowerCaseLeft.StartsWith("if(") || trimmedLowerCaseLeft.StartsWith("elseif(") || trimmedLowerCaseLeft.StartsWith("while(") || trimmedLowerCaseLeft.StartsWith("}while("))
                        {
                            // The first '(' on the line is taken as the condition's opening
                            // parenthesis. If no matching closing delimiter is found, the
                            // statement is left untouched.
                            int openParenthesesPos = text.IndexOf('(');
                            //if the closing parenthesis cannot be found, leave the statement as is
                            if (BaseCodeFormatter.GetClosingDelimiterPosition(text, openParenthesesPos) == -1)
                                return;

                            //is true if this is a do while loop
                            bool doWhileLoop = trimmedLowerCaseLeft.StartsWith("}while(");

                            //breakPositions is the text that needs to be added to the statement to break up the conditions where breaks are needed between them
                            List<string> breakPositions = [];
                            //last position before new break position
                            int lastBreakPos = 0;
                            //the number of conditions that will be in the finished condition statement
                            int conditionLineCount = 1;
                            //the text before the first break
                            string firstText = "";

                            // The statement's own indentation is the base prefix of every inserted
                            // condition line and of a separate ')' line.
                            string tabs = BaseCodeFormatter.CalculateTabPrefix(text);

                            // The search starts at assignmentPos + 2, which is index 2 on the
                            // first pass, and after each hit it resumes two characters further on.
                            // This skips the second character of a pair, so "&&" is counted once.
                            // A lone '&' or '|' is found too, but it fails the pair test below.
                            int assignmentPos = 0;
                            //while there are more "&&" and "||" in the statement
                            while ((assignmentPos = text.IndexOfAny(['&', '|'], assignmentPos + 2)) > -1)
                            {
                                // Cancellation is checked on each hit. Nothing has been changed at
                                // this point, so a cancelled run leaves text and processedItems as
                                // they were.
                                if (AppCore.ShouldCancel)
                                    return;

                                //if the statement ends with the operator character
                                if (assignmentPos + 1 >= text.Length)
                                    break;

                                // Holds the operator character that was found. The pair test reads
                                // text[assignmentPos + 1], which the length check just above keeps
                                // within range.
                                char equalsSign = text[assignmentPos];
                                if ((equalsSign == '&' && text[assignmentPos + 1] == '&') || (equalsSign == '|' && text[assignmentPos + 1] == '|'))
                                {
                                    //make sure there are not any nested parenthesis in the conditions
                                    if ((!doWhileLoop && BaseCodeFormatter.GetParenthesesDepth(text, assignmentPos) == 1) || (doWhileLoop && BaseCodeFormatter.GetParenthesesDepth(text.Trim().Substring(1), assignmentPos) == 1))
                                    {
                                        // Counts conditions starting from 1, for the part before
                                        // the first operator. Only operators for which
                                        // GetParenthesesDepth returns 1 are counted. For a "}
                                        // while" line, that depth is checked on the trimmed text
                                        // without its first character.
                                        conditionLineCount++;

                                        //have to generate first break position
                                        if (conditionLineCount == 2)
                                        {
                                            //save off the text before the first break
                                            if (BreakControlStructures_FirstConditionOnNewLine)
                                            {
                                                // First condition on a new line: text keeps
                                                // everything through '(', and the first condition
                                                // becomes the first inserted line. Whether that line
                                                // includes the first operator depends on
                                                // LogicalOperatorsAtStart.
                                                firstText = text.Substring(0, openParenthesesPos + 1);

                                                if (BreakControlStructures_LogicalOperatorsAtStart)
                                                    breakPositions.Add(tabs + BaseCodeFormatter.FormatTabSize + text.Substring(openParenthesesPos + 1, assignmentPos - openParenthesesPos - 1).TrimEnd());
                                                else
                                                    breakPositions.Add(tabs + BaseCodeFormatter.FormatTabSize + text.Substring(openParenthesesPos + 1, assignmentPos + 2 - openParenthesesPos - 1).TrimStart().TrimEnd());
                                            }
                                            else if (BreakControlStructures_LogicalOperatorsAtStart)
                                            {
                                                // Operators at start: the first line ends just
                                                // before the first operator, with trailing spaces
                                                // removed, as in "if (condition1".
                                                firstText = text.Substring(0, assignmentPos).TrimEnd();
                                            }
                                            else
                                            {
                                                // Operators at end: the first line keeps the
                                                // operator, as in "if (condition1 &&".
                                                firstText = text.Substring(0, assignmentPos + 2);
                                            }
                                        }
                                        else
                                        {
                                            //add the new text
                                            if (BreakControlStructures_LogicalOperatorsAtStart)
                                                breakPositions.Add(tabs + BaseCodeFormatter.FormatTabSize + text.Substring(lastBreakPos, assignmentPos - lastBreakPos - 1).TrimEnd());
                                            else
                                                breakPositions.Add(tabs + BaseCodeFormatter.FormatTabSize + text.Substring(lastBreakPos + 2, assignmentPos + 2 - (lastBreakPos + 2)).TrimStart().TrimEnd());
                                        }

                                        //save off the the last position
                                        lastBreakPos = assignmentPos;
                                    }
                                }
                            }

                            //if new lines do need added the the if statement
                            if ((BreakControlStructures_RequireBoth && minimumLineLengthRequirementMet && conditionLineCount >= BreakControlStructures_MinimumConditions) || (!BreakControlStructures_RequireBoth && ((minimumLineLengthRequirementMet && conditionLineCount > 1) || conditionLineCount >= BreakControlStructures_MinimumConditions)))
                            {
                                //save off the last portion of the statement
                                string lastText;
                                // lastBreakPos marks the last counted operator. With operators at
                                // start, lastText begins at that operator; otherwise it begins at
                                // the last condition. In both cases lastText still carries the
                                // closing ')' and any trailing " {" or ';'.
                                if (BreakControlStructures_LogicalOperatorsAtStart)
                                {
                                    lastText = BaseCodeFormatter.CalculateTabPrefix(text) + BaseCodeFormatter.FormatTabSize + text.Substring(lastBreakPos);
                                }
                                else
                                {
                                    lastText = BaseCodeFormatter.CalculateTabPrefix(text) + BaseCodeFormatter.FormatTabSize + text.Substring(lastBreakPos + 2).TrimStart().TrimEnd();
                                }

                                // These flags record what was cut from lastText, so that it can be
                                // re-added after the ')' placed below.
                                bool removedOpeningBrace = false;
                                bool removedSemicolon = false;
                                //if last portion has "{" at end, get rid of it and add it back after closing parenthesis is added
                                if (lastText.EndsWith(')'))
                                {
                                    // A plain trailing ')' is dropped because the closing
                                    // parenthesis is added back later, either on its own line or
                                    // at the end of the last condition.
                                    lastText = lastText.Substring(0, lastText.Length - 1);
                                }
                                else if (BaseCodeFormatter.GetLowerCaseTextWithNoSpaces(lastText).EndsWith("){"))
                                {
                                    // For a trailing ") {", everything from the last ')' on is
                                    // cut, and " {" is re-added after the new ')'.
                                    int removeClosingParen = lastText.LastIndexOf(')');
                                    lastText = lastText.Substring(0, removeClosingParen);
                                    removedOpeningBrace = true;
                                }
                                else if (doWhileLoop && lastText.EndsWith(';'))
                                {
                                    // A do-while line ending in ");" is cut at its last ')', and
                                    // the ';' is re-added after the new ')'.
                                    int removeClosingParen = lastText.LastIndexOf(')');
                                    lastText = lastText.Substring(0, removeClosingParen);
                                    removedSemicolon = true;
                                }

                                //set the text to the first portion of the statement
                                text = firstText;

                                // With the ')' on its own line, that line gets the statement's
                                // indentation, plus one FormatTabSize when
                                // IndentClosingParenthesis is on, followed by any removed ';' or "
                                // {".
                                if (BreakControlStructures_ClosingParenthesisOnNewLine)
                                {
                                    foreach (string breakPos in breakPositions)
                                    {
                                        ++actionIndex;
                                        // actionIndex advances before each Insert, so the
                                        // condition lines land in order right after the original
                                        // line.
                                        processedItems.Insert(actionIndex, breakPos);
                                    }

                                    ++actionIndex;
                                    processedItems.Insert(actionIndex, lastText);
                                    ++actionIndex;
                                    processedItems.Insert(actionIndex, tabs + (BreakControlStructures_IndentClosingParenthesis ? BaseCodeFormatter.FormatTabSize : "") + ")" + (removedSemicolon ? ";" : "") + (removedOpeningBrace ? " {" : ""));
                                }
                                else
                                {
                                    foreach (string breakPos in breakPositions)
                                    {
                                        ++actionIndex;
                                        processedItems.Insert(actionIndex, breakPos);
                                    }

                                    ++actionIndex;
                                    // Otherwise the ')' and any removed ';' or " {" are appended
                                    // to the last condition line.
                                    processedItems.Insert(actionIndex, lastText + ')' + (removedSemicolon ? ";" : "") + (removedOpeningBrace ? " {" : ""));
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Breaks a declaration's parameter list when the line is longer than
        /// BreakMethods_MaximumCharactersPerLine. The pass looks at each '(' that has a matching
        /// closing delimiter and whose list is judged a declaration with enough items. For such a
        /// list, text is cut after the first parameter, or right after '(', and the remaining
        /// parameters are packed onto continuation lines inserted after actionIndex. Whatever
        /// follows the closing ')' is carried onto the last inserted line.
        /// </summary>
        private static void FormatMethodParameters(ref string text, List<string> processedItems, int actionIndex, bool isPython = false)
        {
            if (BreakMethods)
            {
                // Only lines strictly longer than the width are considered; a line of exactly that
                // length stays as it is.
                if (text.Length > BreakMethods_MaximumCharactersPerLine)
                {
                    int assignmentPos = -1;
                    // Each '(' found by BaseCodeFormatter.IndexOf is tried in turn. After a
                    // rewrite, text is shorter, so later searches only see what stayed on the
                    // first line.
                    while ((assignmentPos = BaseCodeFormatter.IndexOf(text, '(', assignmentPos + 1)) > -1)
                    {
                        // On cancellation the pass returns at once; any list already rewritten in
                        // this call stays rewritten.
                        if (AppCore.ShouldCancel)
                            return;

                        // insertIndex restarts at actionIndex for every parenthesis, so each
                        // rewritten list's lines start right after the original line.
                        int insertIndex = actionIndex;

                        //get the closing parenthesis position
                        int closingParenthesisPos = BaseCodeFormatter.GetClosingDelimiterPosition(text, assignmentPos);
                        // A '(' without a matching closing delimiter is skipped, and the search
                        // continues after it.
                        if (closingParenthesisPos > -1)
                        {
                            //get the text between the parentheses
                            string parametersText = BaseCodeFormatter.GetTextBetweenStrings(text, assignmentPos, closingParenthesisPos);
                            // Empty parentheses are skipped, so a declaration without parameters
                            // is never broken.
                            if (parametersText.Length > 0)
                            {
                                // BaseCodeFormatter.SplitText splits the list at ','; only the
                                // first item decides between declaration and call.
                                List<string> listParams = BaseCodeFormatter.SplitText(parametersText, ',', false);
                                // A Python "def" line is a declaration, and in other languages so
                                // is any list whose first item IsCPlusPlusParameter accepts.
                                // FormatMethodArguments uses the opposite test, so for a given
                                // list at most one of the two passes applies.
                                if (isPython || (BaseCodeFormatter.CodeLanguage != BaseCodeFormatter.Language.PYTHON && IsCPlusPlusParameter(listParams[0])))
                                {
                                    // Lists with a single item are never broken, even when
                                    // BreakMethods_MinimumItems is 1 or less.
                                    if ((listParams.Count > 1) && (listParams.Count >= BreakMethods_MinimumItems))
                                    {
                                        string tabPrefix = BaseCodeFormatter.CalculateTabPrefix(text);
                                        // savedText is whatever follows the closing ')', such as "
                                        // {" or ";", and it is appended after the ')' on the last
                                        // inserted line.
                                        string savedText = text.Substring(closingParenthesisPos + 1);

                                        if (BreakMethods_FirstParameterOnNewLine)
                                        {
                                            //save off the method statement
                                            text = text.Substring(0, assignmentPos + 1);

                                            string nextLine = "";
                                            for (int i = 0; i < listParams.Count; i++)
                                            {
                                                if (nextLine.Length > 0)
                                                    nextLine += ", ";

                                                nextLine += listParams[i].Trim();

                                                // Packs items greedily: parameters join with ", "
                                                // until adding the next one would make the line
                                                // longer than the width, and then the line is
                                                // flushed. For example, with a width of 10 and items
                                                // a, bb and cccccc, "a, bb" (5 characters) would
                                                // grow to "a, bb, cccccc" (13), so "a, bb," is
                                                // flushed and "cccccc" goes on the next line. Only
                                                // the items count toward the width, not the
                                                // indentation.
                                                if (i + 1 >= listParams.Count || (nextLine + ", " + listParams[i + 1].Trim()).Length > BreakMethods_MaximumCharactersPerLine)
                                                {
                                                    // insertIndex moves before each Insert, so
                                                    // continuation lines appear in order.
                                                    insertIndex++;

                                                    // The last line carries the closing parenthesis and
                                                    // savedText; every other flushed line ends with ','.
                                                    if (i == listParams.Count - 1)
                                                    {
                                                        if (BreakMethods_ClosingParenthesisOnNewLine)
                                                        {
                                                            // With the first parameter on a new line, Python
                                                            // continuation lines get two FormatTabSize units of
                                                            // indentation past the def line, and other languages
                                                            // get one.
                                                            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + BaseCodeFormatter.FormatTabSize + nextLine);
                                                            else
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine);
                                                            // The separate closing-parenthesis line goes
                                                            // directly after the last parameter line.
                                                            insertIndex++;
                                                            if (BreakMethods_IndentClosingParenthesis)
                                                            {
                                                                if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                                    processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + BaseCodeFormatter.FormatTabSize + ")" + savedText);
                                                                else
                                                                    processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + ")" + savedText);
                                                            }
                                                            else
                                                            {
                                                                processedItems.Insert(insertIndex, tabPrefix + ")" + savedText);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + BaseCodeFormatter.FormatTabSize + nextLine + ")" + savedText);
                                                            else
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ")" + savedText);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                            processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + BaseCodeFormatter.FormatTabSize + nextLine + ",");
                                                        else
                                                            processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ",");
                                                    }

                                                    if (i + 1 < listParams.Count)
                                                        nextLine = "";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            string extraTabs;
                                            // When the first parameter stays on the def line,
                                            // Python continuation lines are prefixed with the text
                                            // GetText builds from the length of the header up to
                                            // and including '('. Other languages use the statement
                                            // indentation plus one FormatTabSize.
                                            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                extraTabs = BaseCodeFormatter.GetText(text.Substring(0, assignmentPos + 1).Length, " ");
                                            else
                                                extraTabs = "";

                                            // text keeps the header through '(' plus the first
                                            // parameter and a ',', and the loop starts at index 1.
                                            // For example, "void method(Foo parameterOne, Bar
                                            // parameterTwo)" is 47 characters, over the default of
                                            // 30, so it becomes "void method(Foo parameterOne,"
                                            // followed by an indented "Bar parameterTwo)".
                                            text = text.Substring(0, assignmentPos + 1) + listParams[0].Trim() + ",";
                                            string nextLine = "";
                                            for (int i = 1; i < listParams.Count; ++i)
                                            {
                                                if (nextLine.Length > 0)
                                                    nextLine += ", ";

                                                nextLine += listParams[i].Trim();

                                                if (i + 1 >= listParams.Count || (nextLine + ", " + listParams[i + 1].Trim()).Length > BreakMethods_MaximumCharactersPerLine)
                                                {
                                                    insertIndex++;

                                                    if (i == listParams.Count - 1)
                                                    {
                                                        if (BreakMethods_ClosingParenthesisOnNewLine)
                                                        {
                                                            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                                processedItems.Insert(insertIndex, extraTabs + nextLine);
                                                            else
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine);
                                                            insertIndex++;
                                                            if (BreakMethods_IndentClosingParenthesis)
                                                            {
                                                                if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                                    processedItems.Insert(insertIndex, extraTabs + ")" + savedText);
                                                                else
                                                                    processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + ")" + savedText);
                                                            }
                                                            else
                                                            {
                                                                // Without the extra indent, the ')' line uses
                                                                // tabPrefix alone, in Python as well, rather than
                                                                // extraTabs.
                                                                processedItems.Insert(insertIndex, tabPrefix + ")" + savedText);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                                processedItems.Insert(insertIndex, extraTabs + nextLine + ")" + savedText);
                                                            else
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ")" + savedText);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON)
                                                            processedItems.Insert(insertIndex, extraTabs + nextLine + ",");
                                                        else
                                                            processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ",");
                                                    }

                                                    if (i + 1 < listParams.Count)
                                                        nextLine = "";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Breaks a call's argument list using the same trigger, greedy packing and
        /// closing-parenthesis rules as FormatMethodParameters, but driven by the BreakMethodCalls
        /// settings. It has no Python-specific indentation: continuation lines always get tabPrefix
        /// plus one FormatTabSize.
        /// </summary>
        private static void FormatMethodArguments(ref string text, List<string> processedItems, int actionIndex, bool isPython = false)
        {
            if (BreakMethodCalls)
            {
                // As with declarations, only lines strictly longer than
                // BreakMethodCalls_MaximumCharactersPerLine are considered.
                if (text.Length > BreakMethodCalls_MaximumCharactersPerLine)
                {
                    int assignmentPos = -1;
                    while ((assignmentPos = BaseCodeFormatter.IndexOf(text, '(', assignmentPos + 1)) > -1)
                    {
                        if (AppCore.ShouldCancel)
                            return;

                        int insertIndex = actionIndex;

                        //get the closing parenthesis position
                        int closingParenthesisPos = BaseCodeFormatter.GetClosingDelimiterPosition(text, assignmentPos);
                        if (closingParenthesisPos > -1)
                        {
                            //get the text between the parentheses
                            string argumentsText = BaseCodeFormatter.GetTextBetweenStrings(text, assignmentPos, closingParenthesisPos);
                            if (argumentsText.Length > 0)
                            {
                                List<string> listArgs = BaseCodeFormatter.SplitText(argumentsText, ',', false);
                                // This is the opposite of the declaration test: in Python, any
                                // line that does not start with "def "; in other languages, any
                                // list whose first item IsCPlusPlusParameter rejects.
                                if ((BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.PYTHON && !isPython) || (BaseCodeFormatter.CodeLanguage != BaseCodeFormatter.Language.PYTHON && !IsCPlusPlusParameter(listArgs[0])))
                                {
                                    // The same item-count rule applies: at least two items and at
                                    // least BreakMethodCalls_MinimumItems.
                                    if ((listArgs.Count > 1) && (listArgs.Count >= BreakMethodCalls_MinimumItems))
                                    {
                                        string tabPrefix = BaseCodeFormatter.CalculateTabPrefix(text);
                                        string savedText = text.Substring(closingParenthesisPos + 1);

                                        if (BreakMethodCalls_FirstArgumentOnNewLine)
                                        {
                                            //save off the method statement
                                            text = text.Substring(0, assignmentPos + 1);

                                            string nextLine = "";
                                            for (int i = 0; i < listArgs.Count; i++)
                                            {
                                                if (nextLine.Length > 0)
                                                    nextLine += ", ";

                                                nextLine += listArgs[i].Trim();

                                                // Greedy packing against
                                                // BreakMethodCalls_MaximumCharactersPerLine, counted
                                                // on the argument text alone, without indentation.
                                                if (i + 1 >= listArgs.Count || (nextLine + ", " + listArgs[i + 1].Trim()).Length > BreakMethodCalls_MaximumCharactersPerLine)
                                                {
                                                    insertIndex++;

                                                    if (i == listArgs.Count - 1)
                                                    {
                                                        if (BreakMethodCalls_ClosingParenthesisOnNewLine)
                                                        {
                                                            processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine);
                                                            insertIndex++;
                                                            if (BreakMethodCalls_IndentClosingParenthesis)
                                                            {
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + ")" + savedText);
                                                            }
                                                            else
                                                            {
                                                                processedItems.Insert(insertIndex, tabPrefix + ")" + savedText);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ")" + savedText);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ",");
                                                    }

                                                    if (i + 1 < listArgs.Count)
                                                        nextLine = "";
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // For example, with the default width of 30,
                                            // "method(methodArgumentOne, methodArgumentTwo);" is
                                            // 45 characters, so it becomes
                                            // "method(methodArgumentOne," followed by an indented
                                            // "methodArgumentTwo);". The ';' comes from savedText.
                                            text = text.Substring(0, assignmentPos + 1) + listArgs[0].Trim() + ",";
                                            string nextLine = "";
                                            for (int i = 1; i < listArgs.Count; i++)
                                            {
                                                if (nextLine.Length > 0)
                                                    nextLine += ", ";

                                                nextLine += listArgs[i].Trim();

                                                if (i + 1 >= listArgs.Count || (nextLine + ", " + listArgs[i + 1].Trim()).Length > BreakMethodCalls_MaximumCharactersPerLine)
                                                {
                                                    insertIndex++;

                                                    if (i == listArgs.Count - 1)
                                                    {
                                                        if (BreakMethodCalls_ClosingParenthesisOnNewLine)
                                                        {
                                                            processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine);
                                                            insertIndex++;
                                                            if (BreakMethodCalls_IndentClosingParenthesis)
                                                            {
                                                                processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + ")" + savedText);
                                                            }
                                                            else
                                                            {
                                                                processedItems.Insert(insertIndex, tabPrefix + ")" + savedText);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ")" + savedText);
                                                        }
                                                    }
                                                    else
                                                    {
                                                        processedItems.Insert(insertIndex, tabPrefix + BaseCodeFormatter.FormatTabSize + nextLine + ",");
                                                    }

                                                    if (i + 1 < listArgs.Count)
                                                        nextLine = "";
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Decides whether a list item looks like a typed parameter, which is how non-Python
        /// declarations are told apart from calls. In VB.NET, any item containing " As " qualifies.
        /// Elsewhere, the word from FormatFirstWordFromText must be shorter than the item and equal
        /// its last identifier. The text before that word must also be a valid name once C++ '*',
        /// '&amp;' and spaces, a trailing [...] and a trailing &lt;...&gt; are removed.
        /// </summary>
        private static bool IsCPlusPlusParameter(string parameter)
        {
            if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.VBNET)
                return (parameter.IndexOf(" As ") > -1);
            else
            {
                string firstWord = BaseCodeFormatter.FormatFirstWordFromText(parameter, -1);
                if (firstWord.Length > 0 && firstWord.Length < parameter.Length && firstWord == BaseCodeFormatter.GetLastIdentifierFromText(parameter, -1))
                {
                    int parameterStartingIndex = parameter.IndexOf(firstWord);

                    // When the checks reach this point, "List<string> names" leaves "List" as its
                    // type text, and "Foo[] values" leaves "Foo".
                    string typeNameText = parameter.Substring(0, parameterStartingIndex).TrimEnd();
                    //remove any pointer or reference characters
                    if (BaseCodeFormatter.CodeLanguage == BaseCodeFormatter.Language.CPLUSPLUS)
                        typeNameText = typeNameText.TrimEnd(['*', '&', ' ']);
                    //remove any array brackets at end
                    if (typeNameText.EndsWith(']'))
                    {
                        int arrayStartingIndex = BaseCodeFormatter.GetOpeningDelimiterPosition(typeNameText, typeNameText.Length - 1);
                        // A bracket at index 0 is left in place, because only an opening position
                        // above 0 is cut.
                        if (arrayStartingIndex > 0)
                            typeNameText = typeNameText.Substring(0, arrayStartingIndex).TrimEnd();
                    }
                    if (typeNameText.EndsWith('>'))
                    {
                        // The trailing '>' is matched back to an opening position by
                        // GetOppositeOpeningDelimiterPosition, and the text from there on is
                        // dropped when that position is above 0.
                        int templateDataStartingIndex = BaseCodeFormatter.GetOppositeOpeningDelimiterPosition(typeNameText, typeNameText.Length - 1);
                        if (templateDataStartingIndex > 0)
                            typeNameText = typeNameText.Substring(0, templateDataStartingIndex).TrimEnd();
                    }

                    return BaseCodeFormatter.IsValidNameFormat(typeNameText);
                }
            }
            // Items that fail the word checks return false, so they are handled as call arguments.
            return false;
        }


        /// <summary>
        /// Splits a line at each '+' for which both BaseCodeFormatter checks around it return '"',
        /// and puts the rest of the line on a new line indented one FormatTabSize past the current
        /// prefix. Unlike the other passes, it inserts nothing into processedItems: the breaks are
        /// "\r\n" sequences inside text itself.
        /// </summary>
        private static void FormatStringConcatenation(ref string text, List<string> processedItems, int actionIndex)
        {
            if (BreakStringConcatenation)
            {
                // A line exactly at the minimum length qualifies, because the test is >=, unlike
                // the strict > used by the method-breaking passes.
                if (text.Length >= BreakStringConcatenation_MinimumLineLength)
                {
                    int assignmentPos = 0;
                    // The scan starts at index 1 and requires a result above 0, so a '+' at index
                    // 0 is never considered.
                    while ((assignmentPos = BaseCodeFormatter.IndexOf(text, '+', assignmentPos + 1)) > 0)
                    {
                        if (AppCore.ShouldCancel)
                            return;

                        // A '+' that is the last character has nothing after it to move, so the
                        // scan stops.
                        if (assignmentPos + 1 >= text.Length)
                            break;

                        if (BaseCodeFormatter.GetPreviousCommentEndPosition(text, assignmentPos + 1) == '"' && BaseCodeFormatter.GetPreviousCommentBeginPosition(text, assignmentPos - 1) == '"')
                        {
                            string remainder;
                            if (BreakStringConcatenationWithOperatorAtStart)
                            {
                                // Operator at start: the '+' moves to the new line, and the old
                                // line loses its trailing spaces.
                                remainder = text.Substring(assignmentPos);
                                text = text.Substring(0, assignmentPos).TrimEnd();
                            }
                            else
                            {
                                // Operator at end: the '+' stays on the old line, and the new line
                                // starts at the next non-space character.
                                remainder = text.Substring(assignmentPos + 1).TrimStart();
                                text = text.Substring(0, assignmentPos + 1);
                            }

                            // tabPrefix is taken from the part kept before the cut, so the new
                            // line is indented one FormatTabSize past it.
                            string tabPrefix = BaseCodeFormatter.CalculateTabPrefix(text);

                            text = text + "\r\n" + BaseCodeFormatter.CalculateTabs(tabPrefix + BaseCodeFormatter.FormatTabSize + remainder);
                            // Re-finds the same '+', which is now on the new line or still at its
                            // old index, so the next search starts just past it and that operator
                            // is not split again. For example, with operators at start, test = "a"
                            // + "b" becomes test = "a" followed by an indented + "b".
                            assignmentPos = text.IndexOf('+', assignmentPos);
                        }
                    }
                }
            }
        }
        #endregion STATEMENT BREAKING
    }
}

namespace OptionDeclarations
{
    // The BaseOptions options under the names of the Options object (OptionDeclarations/Options.cs).
    public sealed partial class OptionValues
    {
        /// <summary>
        /// Read-only view of AddToTopOfConvertedFiles.
        /// </summary>
        public string ElvaLin_g311 => BaseOptions.AddToTopOfConvertedFiles;
        public bool KeepConsoleOpen => BaseOptions.KeepConsoleOpen;
        /// <summary>
        /// KeepConsoleOpen and KeepConsoleOpenForCommandLineConversions read the same key, and only
        /// the second can write it.
        /// </summary>
        public bool KeepConsoleOpenForCommandLineConversions { get => BaseOptions.KeepConsoleOpen; set => BaseOptions.KeepConsoleOpen = value; }
        /// <summary>
        /// UseUnixLineEndings and ConvertLineEndingsToLf both map to SlashNLineEndings; only the
        /// first can write it.
        /// </summary>
        public bool UseUnixLineEndings { get => BaseOptions.SlashNLineEndings; set => BaseOptions.SlashNLineEndings = value; }
        public bool ConvertLineEndingsToLf => BaseOptions.SlashNLineEndings;
        public bool CopyNonCodeFilesInFolderConversions { get => BaseOptions.CopyNonCodeFilesInFolderConversion; set => BaseOptions.CopyNonCodeFilesInFolderConversion = value; }
        /// <summary>
        /// CopyNugets and copyFoldersAndFilesWithoutTranslation are read-only views of the same
        /// non-code-files switch as CopyNonCodeFilesInFolderConversions.
        /// </summary>
        public bool CopyNugets => BaseOptions.CopyNonCodeFilesInFolderConversion;
        public bool copyFoldersAndFilesWithoutTranslation => BaseOptions.CopyNonCodeFilesInFolderConversion;
        /// <summary>
        /// Writes through NotePrefix go through NoteMessage's setter, so an empty value becomes
        /// NOTE_HEADER. WarningPrefix and TaskPrefix behave the same way.
        /// </summary>
        public string NotePrefix { get => BaseOptions.NoteMessage; set => BaseOptions.NoteMessage = value; }
        public string Note => BaseOptions.NoteMessage;
        public string WarningPrefix { get => BaseOptions.WarningMessage; set => BaseOptions.WarningMessage = value; }
        public string Warning => BaseOptions.WarningMessage;
        public string TaskPrefix { get => BaseOptions.TaskMessage; set => BaseOptions.TaskMessage = value; }
        public string Todo => BaseOptions.TaskMessage;
        /// <summary>
        /// These return the fixed headers rather than the stored messages, so they stay the same
        /// after NotePrefix and its siblings are changed.
        /// </summary>
        public string MarkerOne => BaseOptions.NOTE_HEADER;
        public string MarkerTwo => BaseOptions.WARNING_HEADER;
        public string MarkerThree => BaseOptions.TASK_HEADER;
        /// <summary>
        /// Setting TabSize here also reaches BaseCodeFormatter.SetTabSize through
        /// BaseOptions.TabSize. IndentSize is a read-only view of the same value.
        /// </summary>
        public int TabSize { get => BaseOptions.TabSize; set => BaseOptions.TabSize = value; }
        public int IndentSize => BaseOptions.TabSize;
        public bool UseTabs { get => BaseOptions.LeadingWhiteSpaceTabs; set => BaseOptions.LeadingWhiteSpaceTabs = value; }
        public bool _g331 => BaseOptions.LeadingWhiteSpaceTabs;   // StringHelper.IndentToTabs (by numbering 331 would be RenamingSuffix)
        /// <summary>
        /// Derived on each read: a tab when LeadingWhiteSpaceTabs is true, otherwise TabSize
        /// spaces. For example, with the default TabSize of 4 and tabs off, it is four spaces.
        /// </summary>
        public string IndentUnit => BaseOptions.LeadingWhiteSpaceTabs ? "\t" : new string(' ', BaseOptions.TabSize);
        /// <summary>
        /// Setting an empty tag stores "_Conflict".
        /// </summary>
        public string ConflictRenamingTag { get => BaseOptions.RenamingsToken; set => BaseOptions.RenamingsToken = value; }
        public bool ConflictRenamingOnSuffix { get => BaseOptions.RenamingSuffix; set => BaseOptions.RenamingSuffix = value; }
        /// <summary>
        /// Checks a candidate tag with BaseCodeFormatter.IsValidNameFormat, after first rejecting
        /// an empty tag.
        /// </summary>
        public bool IsValidRenamingTag(string tag) => BaseOptions.IsValidMemberOrFunctionOrTypeNameFormat(tag);
        public bool BreakStringLiteralConcatenation { get => BaseOptions.BreakStringConcatenation; set => BaseOptions.BreakStringConcatenation = value; }
        public bool ConcatenationLinesStartWithOperator { get => BaseOptions.BreakStringConcatenationWithOperatorAtStart; set => BaseOptions.BreakStringConcatenationWithOperatorAtStart = value; }
        public int StringConcatenationMinimumLineLength { get => BaseOptions.BreakStringConcatenation_MinimumLineLength; set => BaseOptions.BreakStringConcatenation_MinimumLineLength = value; }
        public bool BreakControlStatements { get => BaseOptions.BreakControlStructures; set => BaseOptions.BreakControlStructures = value; }
        public bool ControlStatementsLinesStartWithLogicalOperators { get => BaseOptions.BreakControlStructures_LogicalOperatorsAtStart; set => BaseOptions.BreakControlStructures_LogicalOperatorsAtStart = value; }
        public bool ControlStatementsFirstConditionOnNewLine { get => BaseOptions.BreakControlStructures_FirstConditionOnNewLine; set => BaseOptions.BreakControlStructures_FirstConditionOnNewLine = value; }
        public bool ControlStatementsClosingParenthesisOnNewLine { get => BaseOptions.BreakControlStructures_ClosingParenthesisOnNewLine; set => BaseOptions.BreakControlStructures_ClosingParenthesisOnNewLine = value; }
        public bool ControlStatementsIndentClosingParenthesis { get => BaseOptions.BreakControlStructures_IndentClosingParenthesis; set => BaseOptions.BreakControlStructures_IndentClosingParenthesis = value; }
        public int ControlStatementsMinimumConditions { get => BaseOptions.BreakControlStructures_MinimumConditions; set => BaseOptions.BreakControlStructures_MinimumConditions = value; }
        public int ControlStatementsMinimumLineLength { get => BaseOptions.BreakControlStructures_MinimumLineLength; set => BaseOptions.BreakControlStructures_MinimumLineLength = value; }
        public bool ControlStatementsRequireBothConditions { get => BaseOptions.BreakControlStructures_RequireBoth; set => BaseOptions.BreakControlStructures_RequireBoth = value; }
        public bool BreakMethodDeclarations { get => BaseOptions.BreakMethods; set => BaseOptions.BreakMethods = value; }
        public bool MethodDeclarationsFirstItemOnNewLine { get => BaseOptions.BreakMethods_FirstParameterOnNewLine; set => BaseOptions.BreakMethods_FirstParameterOnNewLine = value; }
        public bool MethodDeclarationsClosingParenthesisOnNewLine { get => BaseOptions.BreakMethods_ClosingParenthesisOnNewLine; set => BaseOptions.BreakMethods_ClosingParenthesisOnNewLine = value; }
        public bool MethodDeclarationsIndentClosingParenthesis { get => BaseOptions.BreakMethods_IndentClosingParenthesis; set => BaseOptions.BreakMethods_IndentClosingParenthesis = value; }
        /// <summary>
        /// Alias of the declaration width, whose default is 20 for Python and 30 for other
        /// languages.
        /// </summary>
        public int MaximumParameterCharactersPerLine { get => BaseOptions.BreakMethods_MaximumCharactersPerLine; set => BaseOptions.BreakMethods_MaximumCharactersPerLine = value; }
        public int MethodDeclarationsMinimumItems { get => BaseOptions.BreakMethods_MinimumItems; set => BaseOptions.BreakMethods_MinimumItems = value; }
        public bool BreakMethodCalls { get => BaseOptions.BreakMethodCalls; set => BaseOptions.BreakMethodCalls = value; }
        public bool MethodCallsFirstItemOnNewLine { get => BaseOptions.BreakMethodCalls_FirstArgumentOnNewLine; set => BaseOptions.BreakMethodCalls_FirstArgumentOnNewLine = value; }
        public bool MethodCallsClosingParenthesisOnNewLine { get => BaseOptions.BreakMethodCalls_ClosingParenthesisOnNewLine; set => BaseOptions.BreakMethodCalls_ClosingParenthesisOnNewLine = value; }
        public bool MethodCallsIndentClosingParenthesis { get => BaseOptions.BreakMethodCalls_IndentClosingParenthesis; set => BaseOptions.BreakMethodCalls_IndentClosingParenthesis = value; }
        public int MaximumArgumentCharactersPerLine { get => BaseOptions.BreakMethodCalls_MaximumCharactersPerLine; set => BaseOptions.BreakMethodCalls_MaximumCharactersPerLine = value; }
        public int MethodCallsMinimumItems { get => BaseOptions.BreakMethodCalls_MinimumItems; set => BaseOptions.BreakMethodCalls_MinimumItems = value; }
        /// <summary>
        /// Always uses the C-style preview, whatever BaseCodeFormatter.CodeLanguage is.
        /// </summary>
        public string GetControlStatementsExample(bool breakConditions, bool logicalOpsAtStart, bool firstConditionOnNewLine, bool closingParenthesisOnNewLine, bool indentClosingParenthesis, int conditionsMinLineLength, int minimumConditions)
            => BaseOptions.ExampleBreakControlStructuresCPlusPlus(breakConditions, logicalOpsAtStart, firstConditionOnNewLine, closingParenthesisOnNewLine, indentClosingParenthesis, conditionsMinLineLength, minimumConditions);
        public string GetMethodDeclarationsExample(bool breakParameters, bool firstParameterOnNewLine, bool closingParenthesisOnNewLine, bool indentClosingParenthesis, int parametersMinMethodLength, int minimumParameters)
            => BaseOptions.ExampleBreakMethodDeclarations(breakParameters, firstParameterOnNewLine, closingParenthesisOnNewLine, indentClosingParenthesis, parametersMinMethodLength, minimumParameters);
        public string GenerateSourceWithMethodArguments(bool breakArguments, bool firstArgumentOnNewLine, bool closingParenthesisOnNewLine, bool indentClosingParenthesis, int argumentsMinMethodCallLength, int minimumArguments)
            => BaseOptions.ExampleBreakMethodCalls(breakArguments, firstArgumentOnNewLine, closingParenthesisOnNewLine, indentClosingParenthesis, argumentsMinMethodCallLength, minimumArguments);
        public string GenerateSourceWithStringConcatenation(bool breakAdditionsAndStringLiterals, bool breakAtStart, int minimumLineLength)
            => BaseOptions.ExampleBreakStringConcatenation(breakAdditionsAndStringLiterals, breakAtStart, minimumLineLength);
        /// <summary>
        /// Gives public access to the internal ConvertPascalCaseNameFormat.
        /// </summary>
        public string _g333(string name, bool pascalCase, RenameType renameType = RenameType.None) => BaseOptions.ConvertPascalCaseNameFormat(name, pascalCase, renameType);
        /// <summary>
        /// Public forwarders to the field, local and method renaming rules; an empty result means
        /// no new name was produced.
        /// </summary>
        public string _g339(string name, string renamedName, bool pascalCase, bool automaticRenamingConflicts) => BaseOptions.ConvertFieldName(name, renamedName, pascalCase, automaticRenamingConflicts);
        public string _g340(string name, string renamedName, bool automaticRenamingConflicts) => BaseOptions.ConvertLocalName(name, renamedName, automaticRenamingConflicts);
        public string Copyright_LorriVik_g341(string name, string renamedName, bool pascalCase, bool automaticRenamingConflicts) => BaseOptions.ConvertMethodName(name, renamedName, pascalCase, automaticRenamingConflicts);
        /// <summary>
        /// Public access to the internal RunFormattingOptions. text is passed through by ref, so
        /// the caller receives the shortened line.
        /// </summary>
        public void _g394(ref string text, List<string> processedItems, int actionIndex) => BaseOptions.RunFormattingOptions(ref text, processedItems, actionIndex);
    }
}
