/*
 * Compares templates by ID string, ignoring case. A null template or a null ID on either side
 * makes the pair unequal, even when both sides are null.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Templates
{
    public class TemplateEqualityComparer : IEqualityComparer<ITemplate>
    {
        public bool Equals(ITemplate p_TemplateA, ITemplate p_TemplateB)
        {
            if (p_TemplateA == null || p_TemplateA.ID == null || p_TemplateB == null || p_TemplateB.ID == null)
            {
                return false;
            }

            return p_TemplateA.ID.Equals(p_TemplateB.ID, StringComparison.OrdinalIgnoreCase);
        }

        public int GetHashCode(ITemplate p_Template)
        {
            return p_Template.ID.GetHashCode();
        }
    }
}
