// StringExtensions (Converter/CoreUtil.cs) under the names the files use.
global using CommonMethods = StringExtensions;
global using StringFunctions = StringExtensions;
global using TextUtilities = StringExtensions;
global using StringOperations = StringExtensions;
global using StringHelperClass = StringExtensions;
global using TextEdit = StringExtensions;
global using StringUtils = StringExtensions;
global using StringComparisons = StringExtensions;
global using StringEditing = StringExtensions;
global using TextUtils = StringExtensions;
global using OrdinalString = StringExtensions;
