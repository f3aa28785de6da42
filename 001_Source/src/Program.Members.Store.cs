namespace Dorbevo
{
	// Program's names for the diagnostic files (winDiagnostics) and the product, kept once in the library.
	partial class Program
	{
		/// <summary>
		/// Each property reads through on every access, so it always gives the current FileHelper
		/// or ProductInfo value.
		/// </summary>
		public static string TraceFile => FileHelper.TraceFile;
		public static string ConversionProcessFile => FileHelper.ConversionProcessFile;
		public static string LastFewLinesFile => FileHelper.LastFewLinesFile;
		public static bool IsJavaToCSharp => ProductInfo.IsJavaToCSharp;
	}
}
