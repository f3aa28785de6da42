// Readable names the declaration pass calls.
internal static partial class JavaConstructConversion
{
	/// <summary>
	/// Forwards to ConvertAnnotations unchanged, so the rewritten line and every out value are the
	/// ones it produces.
	/// </summary>
	public static void RemoveHeaderElements(ref string line, bool skipAttributes, bool keepOverride, out string attributeText, out bool isOverride, out bool isAnnotationType, out bool isAttributeLine) => ConvertAnnotations(ref line, skipAttributes, keepOverride, out attributeText, out isOverride, out isAnnotationType, out isAttributeLine);
}
