/*
 * Serializable span given as an Offset and a Length, both plain unchecked ints.
 */
using System;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class Highlight
    {
        public int Length { get; set; }

        public int Offset { get; set; }
    }
}
