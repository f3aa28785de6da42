namespace JavaToCSharp {

/// <summary>The marker that encloses an encoded string (see ConversionUtilities.DecodeMarkedString).</summary>
public static class EncodingMarkers
{
	/// <summary>
	/// DecodeMarkedString strips this marker's length from both ends.
	/// </summary>
	private const string Marker = "~#~";

	public static string GetMarker() => Marker;
}
}
