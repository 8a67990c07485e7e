/*
 * Hands out token stores for cloud setups (API key) or on-premises setups (application secret),
 * each with a token lifetime; in TokenStoreFactory, Reset clears the stores kept so far.
 */
using System;

namespace Aldevel.Search.Api.Proxy
{
    public interface ITokenStoreFactory
    {
        ITokenStore GetCloudTokenStore(Uri p_RestSearchUri, string p_OrganizationId, string p_ApiKey, TimeSpan p_TokenExpiration);
        ITokenStore GetOnPremisesTokenStore(Uri p_RestSearchUri, string p_OrganizationId, string p_ApplicationSecret, TimeSpan p_TokenExpiration);
        void Reset();
    }
}
