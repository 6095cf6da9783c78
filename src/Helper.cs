using System.Collections.Generic;
using System.Linq;

namespace STSP
{
    /// <summary>
    /// Helpers for the collections the messages use.
    /// </summary>
    static class Helper
    {
        /// <summary>
        /// Pairs the two lists by position; the longer list's extra items are dropped.
        /// </summary>
        public static IEnumerable<(T1, T2)> ZipLists<T1, T2>(List<T1> first, List<T2> second)
            => first.Zip(second, (a, b) => (a, b));

        /// <summary>
        /// Adds the entry unless the key is present; returns whether it was added.
        /// </summary>
        public static bool TryAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key)) return false;
            dictionary.Add(key, value);
            return true;
        }
    }
}
