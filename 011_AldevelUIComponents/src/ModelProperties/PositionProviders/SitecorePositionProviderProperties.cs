/*
 * Fills the latitude and longitude sent to the search UI from the current visit's user position,
 * using services taken from a service fetcher during the dependent-properties step. Neither
 * coordinate has a Sitecore field. Both stay null when the tracker is missing or inactive, and if
 * reading the position throws, any coordinate not yet assigned stays null.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.ServiceLocator;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Models;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.SitecoreProperties;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.UI.Components.Internal;

namespace Aldevel.UI.Components.ModelProperties.PositionProviders
{
  public class SitecorePositionProviderProperties : IModelProperties, IReadableModel, IWritableModel, IDependentModelProperties
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    [SearchUiProperty]
    public double? Latitude { get; private set; }

    [SearchUiProperty]
    public double? Longitude { get; private set; }

    public void SetDependentProperties(IServiceFetcher p_ServiceFetcher)
    {
      Precondition.NotNull(p_ServiceFetcher, () => p_ServiceFetcher);

      ITracker tracker = p_ServiceFetcher.GetService<ITracker>();

      ISitecoreContext sitecoreContext = p_ServiceFetcher.GetService<ISitecoreContext>();

      // A null or inactive tracker skips the whole block, so nothing is logged in that case.
      if (tracker != null && tracker.IsActive)
      {
        try
        {
          IUserPosition userPosition = tracker.CurrentVisit.UserPosition;

          Latitude = userPosition.Latitude;

          Longitude = userPosition.Longitude;
        }
        catch (Exception ex)
        {
          // The failure is logged as a warning outside the page editor's edit and preview modes
          // and as an error inside them. The exception is never rethrown, so building the
          // properties goes on.
          if (!sitecoreContext.IsEditingInPageEditor() && !sitecoreContext.IsPreviewingInPageEditor())
          {
            s_Logger.Warn("Sitecore DMS tracking is disabled.", ex);
          }
          else
          {
            s_Logger.Error("Position could not be provided with the Sitecore Position Provider.", ex);
          }
        }
      }
    }
  }
}
