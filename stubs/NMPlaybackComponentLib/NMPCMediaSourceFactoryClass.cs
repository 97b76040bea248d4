// Stand-in for the NMPlaybackComponentLib COM class NMPCMediaSourceFactoryClass, which is not available here (see README): it creates disc sources naming a folder with a disc.txt.
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// Creates media sources.
    /// </summary>
    public class NMPCMediaSourceFactoryClass : NMPCMediaSourceFactory
    {
        /// <summary>
        /// Creates a generic disc source; set its type and folder through INMPCGenericDiscSource.
        /// </summary>
        public INMPCMediaSource CreateGenericMediaSource() => new GenericDiscSource();
    }
}
