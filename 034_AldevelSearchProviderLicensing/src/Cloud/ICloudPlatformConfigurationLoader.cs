/*
 * Declares one call that supplies a CloudPlatformConfiguration from the framework's configuration
 * namespace; how it is loaded is left to implementations.
 */
#region
using Aldevel.Framework.Configuration;
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing.Cloud
{
    [UsedImplicitly]
    public interface ICloudPlatformConfigurationLoader
    {
        #region Public methods

        CloudPlatformConfiguration GetCloudPlatformConfiguration();

        #endregion
    }
}
