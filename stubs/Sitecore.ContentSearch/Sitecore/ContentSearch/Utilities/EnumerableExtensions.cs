// Stand-in for the host's Sitecore.ContentSearch.Utilities enumerable helpers: runs an action on each element.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.ContentSearch.Utilities
{
    public static class EnumerableExtensions
    {
        /// <summary>The elements that don't match the predicate.</summary>
        public static IEnumerable<T> RemoveWhere<T>(this IEnumerable<T> source, Func<T, bool> predicate)
        {
            return source.Where(item => !predicate(item));
        }

        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var element in source) {
                action(element);
            }
        }
    }
}
