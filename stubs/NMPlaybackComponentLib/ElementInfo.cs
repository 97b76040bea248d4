// Part of the engine stand-in for NMPlaybackComponentLib (see README): the information values of one element of an element selection.
using System.Collections.Generic;

namespace NMPlaybackComponentLib
{
    /// <summary>
    /// The values an element has (language, language extension, audio codec, channel count); a value it doesn't have is null.
    /// </summary>
    internal sealed class ElementInfo : INMPCRTElementInfo
    {
        readonly Dictionary<NMPC_ELEMENTINFO_VALUE_TYPE, object> values = new Dictionary<NMPC_ELEMENTINFO_VALUE_TYPE, object>();

        /// <summary>A value of the element; null when it doesn't have it.</summary>
        public object this[NMPC_ELEMENTINFO_VALUE_TYPE valueType]
        {
            get { return GetValue(valueType); }
            set { values[valueType] = value; }
        }

        public object GetValue(NMPC_ELEMENTINFO_VALUE_TYPE valueType)
        {
            object value;
            return values.TryGetValue(valueType, out value) ? value : null;
        }
    }
}
