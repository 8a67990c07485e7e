/*
 * Serializable record of three strings, Name, Provider and Type, with no validation.
 */
using System;

namespace Aldevel.Framework.SearchService
{
    [Serializable]
    public class Identity
    {
        public string Name { get; set; }

        public string Provider { get; set; }

        public string Type { get; set; }
    }
}
