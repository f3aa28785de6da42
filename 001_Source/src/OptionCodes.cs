/*
 * Defines the display names of option groups and decides which of them apply to the current
 * programming mode. The string constants serve as group identifiers, AllGroups returns a fixed
 * subset, and IsValidGroupForProgramming checks a group name against the mode flags read from
 * WinMain, so callers compare groups by these constants' text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using static UIGlobals;

internal static partial class OptionCodes
{
    public const string CUSTOM_STRING_REPLACEMENTS_GROUP = "Custom String Replacements";
    public const string WHITE_SPACE_FORMATTING_OPTIONS = "White Space Formatting Options";
    public const string CONVERSION_MESSAGE_OPTIONS = "Conversion Message Options";
    public const string ADDITIONS_AND_OMISSIONS_GROUP = "Additions and Omissions";
    public const string TYPE_AND_MEMBER_REPLACEMENTS_GROUP = "Type and Member Replacements";
    public const string NAMING_CONVENTIONS_GROUP = "Naming Conventions";
    public const string PACKAGE_AND_FILE_OPTIONS_GROUP = "Package and File Options";
    public const string FREE_FUNCTION_GROUP = "Library Free Function Replacements";
    public const string CPP_HEADER_FILE_OPTIONS = "Header File Options";
    public const string SYSTEM_HEADERS_GROUP = "System Headers";
    public const string ADDITIONAL_STACK_ALLOCATION_TYPES_GROUP = "Additional Stack Allocation Types";
    public const string CPP_HEADER_FILE_OPTIONS_GROUP = "Header File Options";
    public const string MEMORY_MANAGEMENT_GROUP = "Memory Management";
    public const string STANDARD_LIBRARY_OPTIONS_GROUP = "Standard Library Options";
    public const string PROJECT_GROUPS = "Project Conversion Groups";
    public const string ASSEMBLIES = "Snippet and Folder Conversion Assemblies";
    public const string IMPORTED_NAMESPACES = "Assumed Imported Namespaces for Snippets";
    public const string IGNORED_ASSEMBLIES = "Ignored Assemblies for Project Conversion";
    public const string PROJECT_CONVERSION = "Project Conversion Options";
    public const string OMIT_TYPES = "Omit Types from Conversion";
    public const string MISCELLANEOUS_GROUP = "Miscellaneous Options";
    public const string CPP_STRUCTS_GROUP = "C++ Types to Convert to C# Structs";
    public const string NET_TO_JAVA_CLASS_LIBRARY_OPTIONS_GROUP = ".NET to Java Class Library Options";
    public const string JAVA_TO_NET_CLASS_LIBRARY_OPTIONS_GROUP = "Java Class Library to .NET Options";
    public const string VBNET_OPTIONS = "VB Syntax Options";
    public const string CPP_REGION_OPTIONS_GROUP = "Preprocessor #region Options";
    public const string ENHANCEMENT_OPTIONS_GROUP = "Enhancement Options";
    public const string VB_NAMESPACE_OPTIONS = "Microsoft.VisualBasic Namespace Options";

    /// <summary>
    /// Builds a fresh read-only list on every access, holding nine of the groups in alphabetical
    /// order of their text; groups such as PROJECT_GROUPS or SYSTEM_HEADERS_GROUP are not in it.
    /// </summary>
    public static IReadOnlyList<string> AllGroups
    {
        get
        {
            return new ReadOnlyList<string>(new string[] { ADDITIONS_AND_OMISSIONS_GROUP, CONVERSION_MESSAGE_OPTIONS, CUSTOM_STRING_REPLACEMENTS_GROUP, JAVA_TO_NET_CLASS_LIBRARY_OPTIONS_GROUP, MISCELLANEOUS_GROUP,
                NAMING_CONVENTIONS_GROUP, OMIT_TYPES, TYPE_AND_MEMBER_REPLACEMENTS_GROUP, WHITE_SPACE_FORMATTING_OPTIONS });
        }
    }

    /// <summary>
    /// Returns false only when the group is ruled out by a mode flag that is currently set, and
    /// true for every other group; for example, with codeUpdateCPPCode set, PROJECT_GROUPS and
    /// IGNORED_ASSEMBLIES both give false while NAMING_CONVENTIONS_GROUP still gives true.
    /// </summary>
    public static bool IsValidGroupForProgramming(string group)
    {
        // The checks are independent, so several flags can be set at once and each one excludes
        // its own group.
        if (WinMain.codeUsePackageAndFileOptions && group == PACKAGE_AND_FILE_OPTIONS_GROUP)
            return false;

        if (WinMain.codeUpdateNetToJavaCode && group == SYSTEM_HEADERS_GROUP)
            return false;

        if (WinMain.codeUpdateCPPCode || WinMain.codeConvertToCPP)
        {
            if (group == PROJECT_GROUPS)
                return false;
        }

        // PROJECT_CONVERSION is excluded under the file-level C++ flags, not under the two flags
        // tested above and below.
        if (WinMain.codeUpdateCppFileCode || WinMain.codeConvertToCppFile)
        {
            if (group == PROJECT_CONVERSION)
                return false;
        }

        if (WinMain.codeUpdateCPPCode || WinMain.codeConvertToCPP)
        {
            if (group == IGNORED_ASSEMBLIES)
                return false;
        }

        return true;
    }
}
