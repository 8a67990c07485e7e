/*
 * Builds a tracking field view over an indexable data field and exposes its content profiles as
 * IContentProfile objects.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Sitecore.Analytics.Data;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.Fields.Analytics
{
  public class TrackingFieldWrapper : ITrackingField
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly TrackingField m_TrackingField;

    #region ITrackingField Members

    public bool IsValid
    {
      get
      {
        return m_TrackingField != null;
      }
    }

    public IEnumerable<IContentProfile> Profiles
    {
      get
      {
        // The mapping is deferred, so profiles go through ContentProfileProvider.GetInstance on
        // each enumeration.
        return m_TrackingField.Profiles.Select(profile => ContentProfileProvider.GetInstance(profile));
      }
    }

    #endregion

    public TrackingFieldWrapper(IIndexableDataField p_OriginalField)
    {
      Precondition.NotNull(p_OriginalField, () => p_OriginalField);

      // The field must be a SitecoreItemDataField. For any other type the as cast yields null,
      // which is then passed to the Precondition check on the next line.
      var trackingField = p_OriginalField as SitecoreItemDataField;
      Precondition.NotNull(trackingField, () => trackingField);

      m_TrackingField = new TrackingField(trackingField);
    }
  }
}
