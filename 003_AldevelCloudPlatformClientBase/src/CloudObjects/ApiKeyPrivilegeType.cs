/*
 * Flags enumeration of API key privileges, each value tagged with its string mapping; ReadWrite is
 * both bits (0x1 | 0x2 = 0x3) and maps to both strings.
 */
using System;

using Aldevel.Framework.Collections;
using Aldevel.Framework.Configuration;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
    #region ApiKeyPrivilegeType enumeration
    [Flags]
    public enum ApiKeyPrivilegeType
    {
        [StringMapping("EDIT")]
        Edit = 0x1,

        [StringMapping("VIEW")]
        View = 0x2,

        [StringMapping("EDIT", "VIEW")]
        ReadWrite = Edit | View,
    }
    #endregion
}
