// Part of the engine stand-in for NMPlaybackComponentLib (see README): one subtitle (subpicture) stream of the disc described by disc.txt.
namespace NMPlaybackComponentLib
{
    /// <summary>
    /// A subtitle stream: language and language extension tag (NMPC.LanguageExtension.*, "" when it has none).
    /// </summary>
    internal sealed class DiscSubtitle
    {
        public DiscSubtitle(string language, string extension)
        {
            Language = language;
            Extension = extension;
        }

        public string Language { get; }
        public string Extension { get; }
    }
}
