/// <summary>
/// Holds one text block in two forms, so that RestoreOriginal can swap every occurrence of the
/// converted form in a source string back to the original form.
/// </summary>
public sealed class CommentBlock
{
	private readonly string _originalBlock;
	private readonly string _convertedBlock;

	public CommentBlock(string originalBlock, string convertedBlock)
	{
		_originalBlock = originalBlock;
		_convertedBlock = convertedBlock;
	}

	public void RestoreOriginal(ref string convertedSourceCode)
	{
		convertedSourceCode = convertedSourceCode.Replace(_convertedBlock, _originalBlock);
	}
}
