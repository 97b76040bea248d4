// Part of the engine stand-in for NMPlaybackComponentLib (see README): the generic disc source NMPCMediaSourceFactoryClass creates.
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// A disc source: the disc type and the folder that holds the disc (and its disc.txt).
    /// </summary>
    internal sealed class GenericDiscSource : INMPCMediaSource, INMPCGenericDiscSource
    {
        public NMPC_DISC_TYPE DiscType { get; private set; }

        /// <summary>The disc's folder.</summary>
        public string Folder { get; private set; }

        public void SetDiscType(NMPC_DISC_TYPE discType) => DiscType = discType;
        public void SetDiscUri(string uri) => Folder = uri;
    }
}
