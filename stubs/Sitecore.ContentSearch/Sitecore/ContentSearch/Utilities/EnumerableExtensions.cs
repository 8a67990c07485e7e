// Stand-in for the host's Sitecore.ContentSearch.Utilities enumerable helpers: runs an action on each element.
using System;
using System.Collections.Generic;

namespace Sitecore.ContentSearch.Utilities
{
    public static class EnumerableExtensions
    {
        public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            foreach (var element in source) {
                action(element);
            }
        }
    }
}
