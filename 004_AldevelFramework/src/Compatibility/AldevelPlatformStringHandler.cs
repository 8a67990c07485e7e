/*
 * Replaces the "{platform}" tag in display strings with a product name chosen by the features
 * resolver: "Aldevel Cloud" when cloud is enabled, otherwise "Aldevel Enterprise Search".
 */
namespace Aldevel.Framework.Compatibility
{
  public class AldevelPlatformStringHandler
  {
    private const string TAG_TO_REPLACE = "{platform}";
    private const string ALDEVEL_CLOUD_VERSION = "Aldevel Cloud";
    private const string ALDEVEL_ENTREPRISE_SEARCH_VERSION = "Aldevel Enterprise Search";
    private readonly IAldevelForSitecoreFeaturesResolver m_FeaturesResolver;

    public AldevelPlatformStringHandler(IAldevelForSitecoreFeaturesResolver p_FeaturesResolver)
    {
      m_FeaturesResolver = p_FeaturesResolver;
    }

    public string ReplaceString(string p_PlatformString)
    {
      var version = GetVersion();
      // Every occurrence is replaced. For example, "Powered by {platform}" becomes "Powered by
      // Aldevel Cloud" when cloud is enabled.
      return p_PlatformString.Replace(TAG_TO_REPLACE, version);
    }

    private string GetVersion()
    {
      if (!m_FeaturesResolver.IsCloudEnabled())
      {
        return ALDEVEL_ENTREPRISE_SEARCH_VERSION;
      }

      return ALDEVEL_CLOUD_VERSION;
    }
  }
}
