// The Free Edition nag's name for the purchase link (the desktop's ProductDetails: GetProductName is _g88, ..., GetOrderPage _g91).
public static partial class ProductDetails
{
    /// <summary>
    /// Returns the full order URL from GetOrderPage, or an empty string for an unlisted product.
    /// </summary>
    public static string Copyright_LorriVik_g91(ConverterProduct product) => GetOrderPage(product);
}
