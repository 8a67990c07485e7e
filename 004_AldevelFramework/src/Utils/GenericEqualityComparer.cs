/*
 * Compares two values of T using a list of selector functions. Two default values count as equal,
 * and a default value never equals a non-default one. Otherwise every selector must give results
 * that match under object.Equals. GetHashCode hashes the same selector results, so the hash draws
 * on exactly the values the comparison checks.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Sitecore.Diagnostics;

namespace Aldevel.Framework.Utils
{
    public class GenericEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly IEnumerable<Func<T, object>> m_Selectors;

        public GenericEqualityComparer(params Func<T, object>[] p_Selectors)
        {
            Precondition.NotEmpty(p_Selectors, () => p_Selectors);

            m_Selectors = p_Selectors;
        }

        public bool Equals(T p_X, T p_Y)
        {
            // This is true only when both values are default. If exactly one is default, the
            // branch below is skipped and false is returned.
            bool equalsNull = object.Equals(p_X, default(T)) && object.Equals(p_Y, default(T));

            if (!equalsNull && !object.Equals(p_X, default(T)) && !object.Equals(p_Y, default(T)))
            {
                // For two non-default values, equality is decided by comparing the selector
                // results one by one.
                equalsNull = true;
                foreach (var selector in m_Selectors)
                {
                    // The first selector whose results differ stops the loop. Any later selectors
                    // are not evaluated.
                    if (!object.Equals(selector(p_X), selector(p_Y)))
                    {
                        equalsNull = false;
                        break;
                    }
                }
            }

            return equalsNull;
        }

        public int GetHashCode(T p_Obj)
        {
            var properties = new List<object>();

            // A default value contributes no selector results, so it hashes an empty array.
            if (!object.Equals(p_Obj, default(T)))
            {
                foreach (var selector in m_Selectors)
                {
                    properties.Add(selector(p_Obj));
                }
            }

            return Utilities.ComputeHashCode(properties.ToArray());
        }
    }
}
