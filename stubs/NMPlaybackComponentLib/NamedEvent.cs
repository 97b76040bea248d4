// Part of the engine stand-in for NMPlaybackComponentLib (see README): stands in for the NMCoFoundationLib named events the engine pushes.
using NMCoFoundationLib;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// An event known by its name, one of the NMPC.Signal.* tags.
    /// </summary>
    internal sealed class NamedEvent : INMCFNamedEvent
    {
        readonly string name;

        public NamedEvent(string name)
        {
            this.name = name;
        }

        public string GetName() => name;
    }
}
