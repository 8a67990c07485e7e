/*
 * Flags for implicit-use targets: Default is 1, and WithMembers is 1 | 2 = 3.
 */
using System;

namespace Aldevel.Framework.CNL
{
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        Default = Itself,
        Itself = 1,
        Members = 2,
        WithMembers = Itself | Members
    }
}
