/*
 * Turns a serialized checkbox-multilist state into the list of selected external content
 * collections. Convert deserializes the XML through the injected state serializer and exposes the
 * selected items only when the license manager reports an on-premise-only license. In every other
 * case, including a blank or unparsable value, it returns an empty array.
 */
using System.Collections.Generic;
using Aldevel.Framework.Log;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.State;
using Aldevel.UI.Components.Dependencies;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyConverters
{
  /// <summary>
  /// Converter for the external content collection object.
  /// </summary>
  public class ExternalContentCollectionsPropertyConverter : ISitecorePropertyConverter
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly IStateSerializer m_StateSerializer;
    private readonly ILicenseManager m_LicenseManager;

    public ExternalContentCollectionsPropertyConverter() : 
      this (StaticComponentsServiceFetcher.GetService<IStateSerializer>(),
            StaticComponentsServiceFetcher.GetService<ILicenseManager>())
    {
    }

    public ExternalContentCollectionsPropertyConverter(IStateSerializer p_StateSerializer, ILicenseManager p_LicenseManager)
    {
      Precondition.NotNull(p_StateSerializer, () => p_StateSerializer);
      Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

      m_StateSerializer = p_StateSerializer;
      m_LicenseManager = p_LicenseManager;
    }

    public object Convert(string p_Property)
    {
      IEnumerable<string> returnValue = new string[0];

      if (!string.IsNullOrEmpty(p_Property))
      {
        try
        {
          CheckboxMultilistState state = m_StateSerializer.DeserializeFromXmlString<CheckboxMultilistState>(p_Property);
          // A null state, or a license that is not on-premise-only, leaves the empty array in
          // place.
          if (state != null && m_LicenseManager.GetLicenseDetails().IsOnPremiseOnlyLicense)
          {
            returnValue = state.SelectedItems;
          }
        }
        catch
        {
          // Any exception from deserializing or from the license lookup is swallowed and logged,
          // so callers get the empty array instead of a failure.
          s_Logger.Warn(string.Format("Could not parse the external content collection state with value '{0}'. Will return empty array.", p_Property));
        }
      }

      return returnValue;
    }
  }
}
