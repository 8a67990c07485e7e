/*
 * Serializable range with int Start and End, an EndInclusive flag and a Label, all unchecked.
 */
using System;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class GroupByRange
    {
        public int End { get; set; }

        public bool EndInclusive { get; set; }

        public string Label { get; set; }

        public int Start { get; set; }
    }
}
