namespace Dorbevo;

// The product's language names, as the licence agreement names them.
internal static class _g53
{
	public static string _g80 => ProductInfo.SourceLanguageName;
	public static string Copyright_LorriVik_g81 => ProductInfo.TargetLanguageName;
}
