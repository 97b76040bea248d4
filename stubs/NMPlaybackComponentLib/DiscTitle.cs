// Part of the engine stand-in for NMPlaybackComponentLib (see README): one title (or VCD track) of the disc described by disc.txt.
using System;
using System.Collections.Generic;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// A title: its name, its duration and its chapters, which split the duration equally.
    /// </summary>
    internal sealed class DiscTitle
    {
        public DiscTitle(string name, TimeSpan duration, IList<string> chapters)
        {
            Name = name;
            Duration = duration.Ticks;
            Chapters = chapters;
        }

        public string Name { get; }

        /// <summary>The duration in TimeSpan ticks.</summary>
        public long Duration { get; }

        /// <summary>The chapter names; none for a VCD track.</summary>
        public IList<string> Chapters { get; }

        /// <summary>The position (in ticks) where the given chapter starts.</summary>
        public long ChapterStart(int chapter) => Chapters.Count == 0 ? 0 : Duration * chapter / Chapters.Count;

        /// <summary>The chapter playing at the given position; -1 for a title without chapters.</summary>
        public int ChapterAt(long position)
        {
            int chapter = Chapters.Count == 0 ? -1 : 0;
            while (chapter + 1 < Chapters.Count && ChapterStart(chapter + 1) <= position)
            {
                chapter++;
            }
            return chapter;
        }
    }
}
