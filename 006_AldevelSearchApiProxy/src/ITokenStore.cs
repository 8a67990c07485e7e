/*
 * Contract for getting a search token string for a given set of user identities.
 */
namespace Aldevel.Search.Api.Proxy
{
    public interface ITokenStore
    {
        string GetSearchToken(UserID[] p_UserIds);
    }
}
