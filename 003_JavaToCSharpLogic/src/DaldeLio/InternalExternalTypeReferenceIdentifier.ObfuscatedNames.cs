// DaldeLio.InternalExternalTypeReferenceIdentifier: its three members _g1780-_g1782 in declaration order (the marker
// constant, MarkReferences, RemoveMarkers); the final pass removes the markers first on each statement

namespace DaldeLio
{
    public static partial class InternalExternalTypeReferenceIdentifier
    {
        public static void _g1782(ref string convertedCode) => RemoveMarkers(ref convertedCode);
    }
}
