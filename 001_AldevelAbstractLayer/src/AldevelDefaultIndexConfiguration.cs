/*
 * Builds an index configuration by passing the given reflection factory to the base, together with
 * newly created authentication, configuration-value encryption and site-context wrappers.
 */
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Security;
using Aldevel.Framework.Sites;
using Aldevel.Framework.Utils;

namespace Aldevel.AbstractLayer
{
    public class AldevelDefaultIndexConfiguration : AldevelIndexConfiguration
    {
        /// <summary>
        /// The constructor never sets this, so it stays null until a caller assigns it.
        /// </summary>
        public IIndexCommunicationFactory IndexCommunicationFactory { get; set; }

        public AldevelDefaultIndexConfiguration(IAldevelReflectionFactory p_AldevelReflectionFactory)
            : base(p_AldevelReflectionFactory,
                   new AuthenticationManagerWrapper(),
                   new ConfigurationValueEncrypter(),
                   new SiteContextFactoryWrapper())
        {
        }
    }
}
