using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using System.Reflection;

namespace Aldevel.AbstractLayer.RepositoryItem
{
  /// <summary>
  /// Provides helper functions for AldevelIndexableItem
  /// </summary>
  public class AldevelIndexableItemHelper : IAldevelIndexableItemHelper
  {
    #region Variables
    /// <summary>
    /// A logger to log
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Variables

    #region Public methods

    /// <summary>
    /// Gets the name of the owner in <see cref="string"/> form.
    /// </summary>
    /// <param name="p_AldevelIndexableItem">The aldevel indexable item.</param>
    /// <returns>The owner name</returns>
    public string GetOwnerName(AldevelIndexableItem p_AldevelIndexableItem)
    {
      s_Logger.TraceEntering(nameof(GetOwnerName));
      Precondition.NotNull(p_AldevelIndexableItem, () => p_AldevelIndexableItem);
      object oValue;
      var sOwnerName = "";
      // CreatedBy takes precedence over UpdatedBy; if neither key is present the result is an
      // empty string. A stored null under either key would throw here.
      if (p_AldevelIndexableItem.Metadata.TryGetValue(FieldManagement.SitecoreSpecialFields.CreatedBy, out oValue))
      {
        sOwnerName = oValue.ToString();
      }
      else if (p_AldevelIndexableItem.Metadata.TryGetValue(FieldManagement.SitecoreSpecialFields.UpdatedBy, out oValue))
      {
        sOwnerName = oValue.ToString();
      }
      s_Logger.Debug("ownerName is '{0}' for document '{1}'", sOwnerName, p_AldevelIndexableItem.Id);
      s_Logger.TraceExiting(nameof(GetOwnerName));
      return sOwnerName;
    }

    #endregion Public methods
  }
}
