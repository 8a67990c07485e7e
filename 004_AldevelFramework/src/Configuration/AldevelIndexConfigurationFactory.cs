using Aldevel.Framework.Databases;
using Aldevel.Framework.CNL;
using Sitecore.Exceptions;

namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// Create a <see cref="AldevelIndexConfiguration"/> object instance.
  /// </summary>
  public class AldevelIndexConfigurationFactory
    : IAldevelIndexConfigurationFactory
  {
    /// <summary>
    ///  The underlying sitecore factory.
    /// </summary>
    private readonly ISitecoreFactory m_SitecoreFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelIndexConfigurationFactory" /> class.
    /// </summary>
    /// <param name="p_SitecoreFactory">The Sitecore factory to use</param>
    public AldevelIndexConfigurationFactory(ISitecoreFactory p_SitecoreFactory)
    {
      Precondition.NotNull(
        p_SitecoreFactory,
        () => () => p_SitecoreFactory);

      m_SitecoreFactory = p_SitecoreFactory;
    }

    /// <summary>
    /// Creates the <see cref="AldevelIndexConfiguration"/> by taking the xml configuration node from /configuration/sitecore/aldevel/defaultIndexConfiguration.
    /// </summary>
    /// <returns>The configuration from /configuration/sitecore/aldevel/defaultIndexConfiguration</returns>
    public AldevelIndexConfiguration GetDefaultConfiguration()
    {
      // The path is relative to the Sitecore configuration root; a missing node throws here rather
      // than producing a default object.
      var defaultConfigurationNode = m_SitecoreFactory.GetConfigNode("aldevel/defaultIndexConfiguration");

      if (defaultConfigurationNode == null)
      {
        throw new ConfigurationException(string.Format("The defaultIndexConfiguration node cannot be found at path \"{0}\".", "aldevel/defaultIndexConfiguration"));
      }

      // Properties come from the XML node after the constructor has applied the defaults, so
      // values set in the node override them.
      var aldevelIndexConfiguration = m_SitecoreFactory.CreateObject<AldevelIndexConfiguration>(defaultConfigurationNode);

      return aldevelIndexConfiguration;
    }
  }
}
