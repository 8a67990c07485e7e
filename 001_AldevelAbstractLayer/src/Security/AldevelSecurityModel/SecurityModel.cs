/*
 * Keeps the ordered list of permission levels that make up an item's security model. Levels are
 * appended in the order they are built, and InsertAtStart places a level ahead of all others, as
 * the security utilities do for the administrator level.
 */
using System.Collections.Generic;

using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.Security.AldevelSecurityModel
{
    /// <summary>
    /// Defines a security model for an item.
    /// </summary>
    public class SecurityModel
    {
        private readonly List<PermissionLevel> m_PermissionLevels;

        public IList<PermissionLevel> PermissionLevels
        {
            get
            {
                return m_PermissionLevels;
            }
        }

        public SecurityModel()
        {
            m_PermissionLevels = new List<PermissionLevel>();
        }

        public void AddPermissionLevel(PermissionLevel p_PermissionLevel)
        {
            Precondition.NotNull(p_PermissionLevel, () => p_PermissionLevel);
            m_PermissionLevels.Add(p_PermissionLevel);
        }

        public void InsertAtStart(PermissionLevel p_PermissionsLevel)
        {
            m_PermissionLevels.Insert(0, p_PermissionsLevel);
        }
    }
}
