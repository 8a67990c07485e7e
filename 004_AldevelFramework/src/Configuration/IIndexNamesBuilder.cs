/*
 * Builds Aldevel resource names (source, hashed source, field set, security providers, user
 * identity). It also accepts farm, source, security provider and user identity names through its
 * Set methods.
 */
namespace Aldevel.Framework.Configuration
{
    public interface IIndexNamesBuilder
    {
        string BuildHashedSourceName();
        string BuildSecurityProviderName();
        string BuildCloudSecurityProviderName();
        string BuildSourceName();
        string BuildFieldSetName();
        string BuildUserIdentityName();
        string GetFarmNameOrDefault();
        string GetIndexName();
        void SetFarmName(string p_FarmName);
        void SetSourceName(string p_SourceName);
        void SetSecurityProviderName(string p_SecurityProviderName);
        void SetUserIdentityName(string p_UserIdentityName);
    }
}
