// The folder conversion's names for classes that stand under another name in 001 or in the library.

// file and folder helpers (FileSystemHelper.cs, members in FileSystem.Members.Folder.cs)
global using FileNameManipulations = FileSystem;
global using FileSearch = FileSystem;
global using FileUtils = FileSystem;
global using FileUtilities = FileSystem;
global using SourceFile = FileSystem;

// the source and target languages (the library's ProductInfo)
global using LanguageInfo = ProductInfo;
global using Languages = ProductInfo;
global using Language = ProductInfo;
global using CommentSettings = ProductInfo;

// string helpers of the library
global using StringHelperClass = StringExtensions;

