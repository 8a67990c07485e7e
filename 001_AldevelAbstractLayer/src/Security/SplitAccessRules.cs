/*
 * Pairs the access rules and the inheritance rules of one entry in an item's rule hierarchy. The
 * security utilities read AccessRules to build user and role levels and InheritanceRules to build
 * a denied inheritance level, prefixed Item or Parent according to the entry's position.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Contains the valid accessRules for an item (inappropriate <see cref="IndexableReadAccessRule"/> are put in <see cref="InheritanceRules"/>)
    /// </summary>
    public class SplitAccessRules
    {
        private readonly IEnumerable<IndexableReadAccessRule> m_AccessRules;
        private readonly IEnumerable<IndexableReadAccessRule> m_InheritanceRules;

        public IEnumerable<IndexableReadAccessRule> AccessRules
        {
            get
            {
                return m_AccessRules;
            }
        }
        public IEnumerable<IndexableReadAccessRule> InheritanceRules
        {
            get
            {
                return m_InheritanceRules;
            }
        }

        public SplitAccessRules(IEnumerable<IndexableReadAccessRule> p_AccessRules, IEnumerable<IndexableReadAccessRule> p_InheritanceRules)
        {
            Precondition.NotNull(p_AccessRules, () => p_AccessRules);
            Precondition.NotNull(p_InheritanceRules, () => p_InheritanceRules);
            // The sequences are stored by reference, not copied, so both properties return exactly
            // what the caller passed in.
            m_AccessRules = p_AccessRules;
            m_InheritanceRules = p_InheritanceRules;
        }

        private SplitAccessRules()
        {
        }
    }
}
