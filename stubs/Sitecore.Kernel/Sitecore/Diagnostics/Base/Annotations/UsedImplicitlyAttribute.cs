// Stand-in for the host's Sitecore.Diagnostics.Base.Annotations.UsedImplicitlyAttribute: a marker attribute, no behaviour.
using System;

namespace Sitecore.Diagnostics.Base.Annotations
{
    [AttributeUsage(AttributeTargets.All)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
