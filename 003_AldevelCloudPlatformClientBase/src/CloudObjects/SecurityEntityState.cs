using System;
using System.Linq;
using Aldevel.Framework.Collections;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  /// <summary>
  /// Attached to SecurityEntityState members to carry the name used for each state.
  /// </summary>
  public class SecurityEntityStateAttribute : Attribute
  {
    public string SecurityEntityStateName { get; private set; }

    public SecurityEntityStateAttribute(string p_SecurityEntityStateName)
    {
      SecurityEntityStateName = p_SecurityEntityStateName;
    }
  }

  public static class SecurityEntityStateAttributeExtensions
  {
    /// <summary>
    /// Gets the security entity state name from the security entity state enum value
    /// </summary>
    /// <param name="p_SecurityEntityState">The security entity state.</param>
    /// <returns>String</returns>
    public static string GetSecurityEntityStateName(this SecurityEntityState p_SecurityEntityState)
    {
      // Takes the first attribute's name. A member with no attribute gives "" rather than null or
      // an exception.
      return EnumMappingHelper.GetEnumAttribute<SecurityEntityStateAttribute, SecurityEntityState>(p_SecurityEntityState)
        .Select(attribute => attribute.SecurityEntityStateName)
        .DefaultIfEmpty("")
        .FirstOrDefault();
    }
  }
}
