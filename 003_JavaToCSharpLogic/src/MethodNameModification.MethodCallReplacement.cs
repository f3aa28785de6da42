internal static partial class MethodNameModification
{
    // "expr.javaMethod(args)" that becomes the operator: method name, operator, argument count
    internal sealed partial class MethodCallReplacement
    {
        private readonly string _g184;
        private readonly string _g185;
        private readonly int Copyright_LorriVik_g186;

        /// <summary>
        /// A call is rewritten only when its top-level argument count equals argCount. Zero means
        /// empty parentheses.
        /// </summary>
        public MethodCallReplacement(string javaMethod, string op, int argCount)
        {
            _g184 = javaMethod;
            _g185 = op;
            Copyright_LorriVik_g186 = argCount;
        }
    }
}
