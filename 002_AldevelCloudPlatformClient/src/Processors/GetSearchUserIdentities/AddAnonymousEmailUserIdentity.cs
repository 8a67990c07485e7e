using Aldevel.Framework.Processor;
using Aldevel.Framework.Security;
using Aldevel.SearchProvider.Rest.Pipelines;

namespace Aldevel.CloudPlatformClient.Processors.GetSearchUserIdentities
{
    /// <summary>
    ///     Adds an <see cref="Identity" /> bound to the "Email Security Provider" allowing connections to the configured
    ///     identity object.
    /// </summary>
    public class AddAnonymousEmailUserIdentity : IProcessor<GetSearchUserIdentitiesArgs>
    {
        /// <inheritdoc />
        public void Process(GetSearchUserIdentitiesArgs p_Args)
        {
            // This "Identity" anonymous object is hardcoded; this is why it is not read from the configuration.
            p_Args.Identities.Add(new Identity
                                      {
                                          Name = "anonymous",
                                          SecurityProviderName = "Email Security Provider",
                                          Type = IdentityType.User
                                      });
        }
    }
}
