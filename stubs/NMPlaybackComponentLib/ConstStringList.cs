// Part of the engine stand-in for NMPlaybackComponentLib (see README): stands in for the NMCoFoundationLib string lists the engine hands out.
using System.Collections.Generic;
using NMCoFoundationLib;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// A read-only list of strings.
    /// </summary>
    internal sealed class ConstStringList : INMCFConstStringList
    {
        readonly IList<string> items;

        public ConstStringList(IList<string> items)
        {
            this.items = items;
        }

        public int GetCount() => items.Count;
        public string GetItem(int index) => items[index];
    }
}
