// Whether the converter runs under the test suite (set by the test host).
public static class GlobalData
{
    /// <summary>
    /// These are static, so one setting applies to every conversion in the process.
    /// </summary>
    public static bool IsRunningTests { get; set; }
    public static bool IsBuildingTests { get; set; }
}
