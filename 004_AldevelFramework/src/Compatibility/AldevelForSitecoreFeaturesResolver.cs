/*
 * Decides whether the Aldevel integration is enabled by trying to build the
 * "aldevel/defaultIndexConfiguration" config node into an AldevelIndexConfiguration through the
 * Sitecore factory. The object is built lazily on the first query. The outcome, including a null
 * result, is kept for the resolver's lifetime. Cloud support follows that enabled flag, while
 * on-premise support is always reported as off.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using ILogger = Aldevel.Framework.Log.ILogger;

namespace Aldevel.Framework.Compatibility
{
  public class AldevelForSitecoreFeaturesResolver : IAldevelForSitecoreFeaturesResolver
  {
    private readonly ISitecoreFactory m_SitecoreFactory;
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
    private readonly Lazy<AldevelIndexConfiguration> m_DefaultIndexConfiguration;
    private static AldevelForSitecoreFeaturesResolver s_AldevelForSitecoreFeaturesResolver;

    /// <summary>
    /// Created on first access with the real factory wrapper, then reused.
    /// </summary>
    public static AldevelForSitecoreFeaturesResolver Instance => s_AldevelForSitecoreFeaturesResolver ?? (s_AldevelForSitecoreFeaturesResolver = new AldevelForSitecoreFeaturesResolver(new SitecoreFactoryWrapper()));

    public AldevelForSitecoreFeaturesResolver(ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      m_SitecoreFactory = p_SitecoreFactory;
      // A Lazy built from a factory method caches its first result, so an exception escaping
      // LoadDefaultIndexConfiguration is rethrown on every later IsEnabled call.
      m_DefaultIndexConfiguration = new Lazy<AldevelIndexConfiguration>(LoadDefaultIndexConfiguration);
    }

    public bool IsCloudEnabled()
    {
      return IsEnabled();
    }

    public bool IsOnPremiseEnabled()
    {
      return false;
    }


    public bool IsEnabled()
    {
      // Enabled means the "aldevel/defaultIndexConfiguration" node exists and could be built into
      // an object.
      return m_DefaultIndexConfiguration.Value != null;
    }

    private AldevelIndexConfiguration LoadDefaultIndexConfiguration()
    {
      AldevelIndexConfiguration result = null;
      try
      {
        var defaultIndexConfigurationSection = m_SitecoreFactory.GetConfigNode("aldevel/defaultIndexConfiguration");
        if (defaultIndexConfigurationSection != null)
        {
          result = m_SitecoreFactory.CreateObject<AldevelIndexConfiguration>(defaultIndexConfigurationSection);
        }
      }
      catch (InvalidOperationException p_Exception)
      {
        // Only InvalidOperationException is absorbed here; the result stays null, so the
        // integration reads as disabled.
        s_Logger.Debug("Unable to load the defaultIndexConfiguration section.", p_Exception);
      }

      return result;
    }
  }
}
