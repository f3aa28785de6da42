// BraceCounter under the name the block walkers call it by (BraceTracker.Track).
internal sealed partial class BraceCounter
{
    /// <summary>
    /// Same result as ProcessLine: true when the line changed the depth.
    /// </summary>
    public bool Track(string line, out bool closed) => ProcessLine(line, out closed);
}
