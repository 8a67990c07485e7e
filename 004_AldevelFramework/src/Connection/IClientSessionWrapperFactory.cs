/*
 * Checks that the search service for an index configuration can be reached. It also creates client
 * session wrappers bound to a configuration, a security provider name and a user name.
 */
using Aldevel.Framework.Configuration;

namespace Aldevel.Framework.Connection
{
    public interface IClientSessionWrapperFactory
    {
        void ValidateServiceAvailability(AldevelIndexConfiguration p_IndexConfiguration);
        IClientSessionWrapper GetClientSessionWrapper(AldevelIndexConfiguration p_IndexConfiguration,
                                                         string p_SecurityProviderName,
                                                         string p_UserName);
    }
}
