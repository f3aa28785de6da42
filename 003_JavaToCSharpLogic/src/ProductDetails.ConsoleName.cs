public static partial class ProductDetails
{
    /// <summary>
    /// Returns the same text as GetConsoleTitle for the product, nothing added.
    /// </summary>
    public static string GetConsoleExeName(ConverterProduct product) => GetConsoleTitle(product);
}
