using System.Collections.Generic;
using System.Linq;

namespace Ellemex.Library.Extensions
{
    /// <summary>
    /// Extensions of sequences.
    /// </summary>
    internal static class EnumerableExtensions
    {
        /// <summary>
        /// Tells whether both sequences hold equal items in the same order.
        /// </summary>
        public static bool EqualAll<T>(this IEnumerable<T> first, IEnumerable<T> second)
        {
            return first.SequenceEqual(second);
        }
    }
}
