namespace JavaToCSharp
{
    /// <summary>Maps Java library method invocations in a line of Java code.</summary>
    internal static class MethodMapper
    {
        /// <summary>
        /// The line is rewritten in place through the ref parameter.
        /// </summary>
        public static void MapMethods(ref string line) => JavaMethodsAndProperties.ConvertMethodInvocations(ref line, false);
    }
}
