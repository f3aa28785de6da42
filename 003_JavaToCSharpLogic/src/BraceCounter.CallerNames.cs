// BraceCounter under the names the block walkers call it by (BraceCounter._g103, BraceTracker.Track).
internal sealed partial class BraceCounter
{
    public bool Track(string line, out bool closed) => ProcessLine(line, out closed);
    public bool _g103(string line, out bool closed) => ProcessLine(line, out closed);
}
