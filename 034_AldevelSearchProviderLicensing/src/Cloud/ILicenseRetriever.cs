/*
 * Declares one call that returns a License; what its boolean flag changes is left to
 * implementations.
 */
#region
using Sitecore.Diagnostics.Base.Annotations;
#endregion

namespace Aldevel.SearchProvider.Licensing.Cloud
{
    [UsedImplicitly]
    public interface ILicenseRetriever
    {
        #region Public methods

        License GetLicense(bool p_ForceRetrieve);

        #endregion
    }
}
