using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace PlaybackLibrary
{
    /// <summary>
    /// A title of a disc, with the names of its chapters.
    /// </summary>
    public class TitleInfo
    {
        private ReadOnlyCollection<string> chapters = new ReadOnlyCollection<string>(new List<string>());

        /// <summary>
        /// Gets or sets the name of the title.
        /// </summary>
        public string TitleName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the title is hidden.
        /// </summary>
        public bool IsHidden { get; set; }

        /// <summary>
        /// Gets the names of the chapters of the title.
        /// </summary>
        public ReadOnlyCollection<string> Chapters
        {
            get { return chapters; }
        }

        /// <summary>
        /// Replaces the chapters of the title.
        /// </summary>
        /// <param name="chapterNames">The names of the new chapters.</param>
        public void ReplaceChapters(IEnumerable<string> chapterNames)
        {
            chapters = new List<string>(chapterNames).AsReadOnly();
        }
    }
}
