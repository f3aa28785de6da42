/// <summary>Keywords written into converted code.</summary>
internal static class ConversionConstants
{
	/// <summary>
	/// Both properties return Keywords.New, so changing one leaves the other as it is.
	/// </summary>
	public static string NewKeyword => Keywords.New;

	// "new Integer(5)": a Java argument that is a boxed value starts with the 'new' keyword
	public static string BoxedValuePrefix => Keywords.New;
}
