using System.Collections.Generic;

// GenericTypeHelper's members under the names the GenericArguments callers use (h10).
internal static partial class GenericTypeHelper
{
    public static IReadOnlyList<string> Split(string typeArguments) => GetTypeArguments(typeArguments);
    public static string ElementType(string typeArguments) => GetElementTypeArgument(typeArguments);
    public static string InnerType(string typeArguments) => GetTypeArgumentsContent(typeArguments);
    public static int Count(string typeArguments) => CountTypeArguments(typeArguments);
}
