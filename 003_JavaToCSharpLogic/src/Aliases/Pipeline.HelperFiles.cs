using System.Collections.Generic;

/// <summary>A file the converter writes beside the converted files of a folder conversion.</summary>
public sealed class ProgramCommentsFile(string fileName, string content)
{
	public string ProgramCommentsFileName { get; } = fileName;
	public string ProgramCommentsContent { get; } = content;
}

public static partial class PassConverter
{
	/// <summary>The files the converted code of all source files needs beside it: the rectangular arrays helper class its calls use.</summary>
	public static IReadOnlyList<ProgramCommentsFile> CommentsForAllSourceFiles =>
		Rectangular_Array_Methods.GetFileContents.Length == 0 ? [] : [new ProgramCommentsFile(Rectangular_Array_Methods.GetHelperFilenameWithExtension, Rectangular_Array_Methods.GetFileContents)];
}
