
/*
 * Gives four ConversionStepStatics steps extra names that only forward. The line is passed by
 * reference, so each step's edits reach the caller unchanged.
 */
using System.Collections.Generic;

// Obfuscated member names (ConversionStepStatics, members numbered in declaration order)
internal static partial class ConversionStepStatics
{
    public static void _g2194(ref string line) => ConvertTypes(ref line);
    /// <summary>
    /// useAlternateModifier defaults to false, so a two-argument call forwards an explicit false to
    /// AddModifier.
    /// </summary>
    public static void _g2195(ref string line, bool addModifier, bool useAlternateModifier = false) => AddModifier(ref line, addModifier, useAlternateModifier);
    public static void ElvaLin_g2201(ref string line) => ConvertModifiers(ref line);
    public static void _g2203(ref string line, out string attributes, out bool isOverride, out bool isFunctionalInterface) => ConvertAnnotations(ref line, out attributes, out isOverride, out isFunctionalInterface);
}
