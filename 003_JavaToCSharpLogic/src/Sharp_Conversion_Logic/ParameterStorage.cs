namespace Sharp_Conversion_Logic;

/// <summary>
/// This flag is process-wide, and every Add_ and Display_ method in Messages checks it first.
/// </summary>
internal static class ParameterStorage
{
    // a beta build adds no conversion messages
    internal static bool Beta;
}
