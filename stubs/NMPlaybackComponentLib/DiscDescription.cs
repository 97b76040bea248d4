// Part of the engine stand-in for NMPlaybackComponentLib (see README): reads disc.txt, the description of the disc the engine plays.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// The disc described by a disc.txt file: one item a line, "key: value | value | ...";
    /// '#' starts a comment, blank lines are ignored and any line may be left out.
    /// </summary>
    internal sealed class DiscDescription
    {
        public string Id { get; private set; } = "";
        public List<DiscTitle> Titles { get; } = new List<DiscTitle>();
        public List<DiscAudio> Audio { get; } = new List<DiscAudio>();
        public List<DiscSubtitle> Subtitles { get; } = new List<DiscSubtitle>();
        public List<string> Angles { get; } = new List<string>();

        /// <summary>The tags (NMPC.Menu.*) of the disc's menus.</summary>
        public List<string> Menus { get; } = new List<string>();

        /// <summary>The number of buttons a menu shows.</summary>
        public int Buttons { get; private set; }

        /// <summary>The video stream; null without a video line.</summary>
        public DiscVideo Video { get; private set; }

        public List<int> DiscRegions { get; } = new List<int>();
        public List<int> DriveRegions { get; } = new List<int>();

        /// <summary>How many times the drive's region code may still be changed.</summary>
        public int DriveChanges { get; private set; }

        /// <summary>The system speaker configuration tag; null without a speakers line.</summary>
        public string Speakers { get; private set; }

        /// <summary>
        /// Reads the given disc.txt; a malformed line or an unknown key is a FormatException naming the line.
        /// </summary>
        public static DiscDescription Load(string path)
        {
            var disc = new DiscDescription();
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
            {
                string line = lines[i].Split('#')[0].Trim();
                if (line.Length == 0) continue;
                try
                {
                    disc.ReadItem(line);
                }
                catch (Exception e)
                {
                    throw new FormatException(string.Format(CultureInfo.InvariantCulture, "{0}({1}): {2}", path, i + 1, e.Message), e);
                }
            }
            return disc;
        }

        void ReadItem(string line)
        {
            int colon = line.IndexOf(':');
            if (colon < 0) throw new FormatException("Expected 'key: value'.");
            string key = line.Substring(0, colon).Trim();
            string[] v = line.Substring(colon + 1).Split('|').Select(s => s.Trim()).ToArray();
            switch (key)
            {
                case "id":
                    Id = v[0];
                    break;
                case "title":
                    Titles.Add(new DiscTitle(v[0], TimeSpan.Parse(v[1], CultureInfo.InvariantCulture), v.Length > 2 ? Split(v[2]) : new List<string>()));
                    break;
                case "audio":
                    Audio.Add(new DiscAudio(v[0], v[1], Int(v[2]), v.Length > 3 ? Int(v[3]) : 0));
                    break;
                case "subtitle":
                    Subtitles.Add(new DiscSubtitle(v[0], v.Length > 1 ? v[1] : ""));
                    break;
                case "angle":
                    Angles.Add(v[0]);
                    break;
                case "menu":
                    Menus.AddRange(Split(v[0]).Select(MenuTag));
                    break;
                case "buttons":
                    Buttons = Int(v[0]);
                    break;
                case "video":
                    Video = ReadVideo(v);
                    break;
                case "region":
                    DiscRegions.AddRange(Split(v[0]).Select(Int));
                    break;
                case "drive":
                    DriveRegions.AddRange(Split(v[0]).Select(Int));
                    DriveChanges = Int(v[1]);
                    break;
                case "speakers":
                    Speakers = v[0];
                    break;
                default:
                    throw new FormatException("Unknown key '" + key + "'.");
            }
        }

        /// <summary>Reads "type | WxH | frame rate [| playback frame rate]".</summary>
        static DiscVideo ReadVideo(string[] v)
        {
            NMPC_VIDEOSTREAMINFO_STREAMTYPE type;
            if (!Enum.TryParse("NMPC_VIDEOSTREAMINFO_STREAMTYPE_" + v[0], out type)) throw new FormatException("Unknown video type '" + v[0] + "'.");
            string[] size = v[1].Split('x');
            double frameRate = double.Parse(v[2], CultureInfo.InvariantCulture);
            double playbackFrameRate = v.Length > 3 ? double.Parse(v[3], CultureInfo.InvariantCulture) : frameRate;
            return new DiscVideo(type, Int(size[0]), Int(size[1]), frameRate, playbackFrameRate);
        }

        static string MenuTag(string name)
        {
            switch (name)
            {
                case "Root": return EngineTags.RootMenu;
                case "Title": return EngineTags.TitleMenu;
                case "Return": return EngineTags.ReturnMenu;
                default: throw new FormatException("Unknown menu '" + name + "'.");
            }
        }

        /// <summary>Splits a value at ';' into its non-empty, trimmed parts.</summary>
        static List<string> Split(string value) => value.Split(';').Select(s => s.Trim()).Where(s => s.Length > 0).ToList();

        static int Int(string value) => int.Parse(value, CultureInfo.InvariantCulture);
    }
}
