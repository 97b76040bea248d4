// Part of the engine stand-in for NMPlaybackComponentLib (see README): one element selection (titles, chapters, audio, subtitles, ...) of the engine.
using System;
using System.Collections.Generic;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// A list of elements of which one is current (-1: none). The engine supplies what the current element is and what
    /// selecting one does; the optional parts (element info, sub-selections, on/off states, leaving at the end) are set
    /// through the properties.
    /// </summary>
    internal sealed class ElementSelection : INMPCRTElementSelection
    {
        readonly IList<string> descriptions;
        readonly Func<int> current;
        readonly Action<int> select;

        public ElementSelection(IList<string> descriptions, Func<int> current, Action<int> select)
        {
            this.descriptions = descriptions;
            this.current = current;
            this.select = select;
        }

        /// <summary>The info of element i; null when the elements have no values.</summary>
        public Func<int, INMPCRTElementInfo> Info { get; set; }

        /// <summary>The sub-selection of element i (the chapters of title i); null when there is none.</summary>
        public Func<int, INMPCRTElementSelection> Children { get; set; }

        /// <summary>The on/off states of the elements; null when they can't be switched.</summary>
        public bool[] States { get; set; }

        /// <summary>What selecting the next element at the last one does; null when there is no next element there.</summary>
        public Action LeaveAtEnd { get; set; }

        public int GetElementCount() => descriptions.Count;
        public int GetCurrentElement() => current();
        public string GetElementDescription(int index) => descriptions[Check(index)];
        public INMPCRTElementInfo GetElementInfo(int index) => Info != null ? Info(Check(index)) : new ElementInfo();

        public INMPCRTElementSelection GetElementSelection(int index)
        {
            if (Children == null) throw new InvalidOperationException("These elements have no sub-selections.");
            return Children(index);
        }

        public bool CanSelectElement(int index) => index >= 0 && index < descriptions.Count;
        public void SelectElement(int index) => select(Check(index));

        public bool CanSelectNextElement()
        {
            int index = current();
            return index >= 0 && (index + 1 < descriptions.Count || LeaveAtEnd != null);
        }

        public void SelectNextElement()
        {
            if (!CanSelectNextElement()) throw new InvalidOperationException("There is no next element.");
            int index = current();
            if (index + 1 < descriptions.Count)
            {
                select(index + 1);
            }
            else
            {
                LeaveAtEnd();
            }
        }

        public bool CanSelectPrevElement() => current() > 0;

        public void SelectPrevElement()
        {
            if (!CanSelectPrevElement()) throw new InvalidOperationException("There is no previous element.");
            select(current() - 1);
        }

        public bool CanSetElementState(int index) => States != null && CanSelectElement(index);

        public void SetElementState(int index, bool isActive)
        {
            if (States == null) throw new InvalidOperationException("The states of these elements can't be set.");
            States[Check(index)] = isActive;
        }

        /// <summary>The element's on/off state; where states can't be set, whether it is the current element.</summary>
        public bool GetElementState(int index) => States != null ? States[Check(index)] : index == current();

        int Check(int index)
        {
            if (!CanSelectElement(index)) throw new ArgumentOutOfRangeException(nameof(index), index, "There is no such element.");
            return index;
        }
    }
}
