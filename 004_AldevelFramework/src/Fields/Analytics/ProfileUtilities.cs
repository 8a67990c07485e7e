/*
 * Resolves a display name for an analytics profile item by reading its profile-name field. When
 * that field is empty, it falls back to the item's own name and logs a warning.
 */
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Fields.Analytics
{
  public class ProfileUtilities : IProfileUtilities
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    public string GetProfileName(IItem p_ProfileItem)
    {
      Precondition.NotNull(p_ProfileItem, () => () => p_ProfileItem);

      string name = p_ProfileItem.GetFieldValue(SitecoreFieldsConstants.Analytics.ProfileName);
      // A null value and an empty value both count as missing. The warning records the item ID and
      // language so the gap can be traced.
      if (string.IsNullOrEmpty(name))
      {
        name = p_ProfileItem.Name;
        s_Logger.Warn(string.Format("Could not get the profile name for Profile ID {0} in language {1}. Will use item name ({2}) instead.", p_ProfileItem.ID, p_ProfileItem.Language, name));
      }

      return name;
    }
  }
}
