namespace Sharp_Conversion_Logic;

// Encoded texts: reversed, one filler character between the characters, two filler characters before and one after the text.
internal static class StringDecoder
{
    /// <summary>
    /// Takes every second character from the end: 11 characters give 6, and dropping 3 fillers
    /// leaves 3. Input shorter than 5 characters throws.
    /// </summary>
    internal static string Decode(string encoded)
    {
        var decoded = new System.Text.StringBuilder(encoded.Length / 2);
        for (int index = encoded.Length - 1; index >= 0; index -= 2)
        {
            decoded.Append(encoded[index]);
        }
        return decoded.ToString(2, decoded.Length - 3);
    }
}
