/*
 * Exposes Sitecore content-search configuration settings through the Aldevel interface. Most
 * members pass straight to the Sitecore settings object that the service locator returns. The
 * index date format is instead read from the general settings store, under
 * ContentSearch.DateFormat. Both sources are fixed at construction, and the internal constructor
 * allows them to be injected.
 */
using System.Linq.Expressions;

using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;

using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.SearchProvider
{
  public class ContentSearchConfigurationSettings : Aldevel.Framework.ContentSearch.IContentSearchConfigurationSettings
  {
    /// <summary>
    /// Setting key looked up for the index date format.
    /// </summary>
    internal const string INDEX_DATE_FORMAT_SETTING_NAME = "ContentSearch.DateFormat";

    /// <summary>
    /// Used when the setting is absent, giving eight-digit year, month and day values.
    /// </summary>
    internal const string INDEX_DATE_FORMAT_DEFAULT_VALUE = "yyyyMMdd";

    private readonly IContentSearchConfigurationSettings m_ContentSearchSettings;
    private readonly ISettings m_Settings;

    /// <summary>
    /// Resolves the Sitecore settings object from the ContentSearchManager service locator at
    /// construction time.
    /// </summary>
    public ContentSearchConfigurationSettings() : this(ContentSearchManager.Locator.GetInstance<IContentSearchConfigurationSettings>(), new SettingsWrapper())
    {
    }

    internal ContentSearchConfigurationSettings(IContentSearchConfigurationSettings p_SitecoreContentSearchConfigurationSettings, ISettings p_SitecoreSettings)
    {
      Precondition.NotNull(p_SitecoreContentSearchConfigurationSettings, () => p_SitecoreContentSearchConfigurationSettings);
      Precondition.NotNull(p_SitecoreSettings, () => p_SitecoreSettings);
      m_ContentSearchSettings = p_SitecoreContentSearchConfigurationSettings;
      m_Settings = p_SitecoreSettings;
    }

    public bool ConvertQueryDatesToUtc
    {
      get { return m_ContentSearchSettings.ConvertQueryDatesToUtc; }
      // Writes go through to the shared Sitecore settings object, not to a copy held here.
      set { m_ContentSearchSettings.ConvertQueryDatesToUtc = value; }
    }

    public bool EnableSearchDebug()
    {
      return m_ContentSearchSettings.EnableSearchDebug();
    }

    public long FieldReaderCache()
    {
      return m_ContentSearchSettings.FieldReaderCache();
    }

    public string IndexDateFormat()
    {
      // Unlike the other members, this reads the general settings store, not the content-search
      // settings object.
      return m_Settings.GetSetting(INDEX_DATE_FORMAT_SETTING_NAME, INDEX_DATE_FORMAT_DEFAULT_VALUE);
    }
  }
}
