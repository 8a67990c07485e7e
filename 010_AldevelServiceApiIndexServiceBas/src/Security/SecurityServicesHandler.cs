using System.Linq;
using System.Net;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;
using Aldevel.SearchProvider;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Security;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.IndexServiceBase.Indexes;

namespace Aldevel.Service.Api.IndexServiceBase.Security
{
  /// <summary>
  /// Exception raised when an instance is not activated.
  /// </summary>
  public class InstanceNotActivatedException : AldevelApiException
  {
    /// <summary>
    /// Instantiates a new <see cref="InstanceNotActivatedException"/> class.
    /// </summary>
    /// <param name="p_ErrorDetails">The error details of the exception.</param>
    public InstanceNotActivatedException(string p_ErrorDetails) : this("SERVER_ERROR", p_ErrorDetails) { }

    /// <summary>
    /// Instantiates a new <see cref="InstanceNotActivatedException"/> class.
    /// </summary>
    /// <param name="p_ErrorCode">The error code of the exception.</param>
    /// <param name="p_ErrorDetails">The error details of the exception.</param>
    public InstanceNotActivatedException(string p_ErrorCode, string p_ErrorDetails) : base(HttpStatusCode.PreconditionFailed, p_ErrorCode, p_ErrorDetails) { }
  }

  /// <summary>
  /// Handling all security services.
  /// </summary>
  internal class SecurityServicesHandler : ISecurityServicesHandler
  {
    #region Private statics

    /// <summary>Logger.</summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>Error message telling that the type parameter is missing.</summary>
    private const string EXCEPTION_MISSING_TYPE_ERROR_MESSAGE = "Parameter 'refreshEntityModel.type' is missing.";

    /// <summary>Error code telling that a required parameter is missing.</summary>
    private const string EXCEPTION_MISSING_TYPE_ERROR_CODE = "MISSING_PARAMETER";

    #endregion


    #region Private readonly instance members

    /// <summary>An instance of <see cref="IAldevelIndexFetcher"/>.</summary>
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    /// <summary>An instance of <see cref="IExpandedPermissionsManager"/>.</summary>
    private readonly IExpandedPermissionsManager m_ExpandedPermissionsManager;
    #endregion

    #region Constructors

    /// <summary>
    /// Instantiates a new <see cref="SecurityServicesHandler"/> class.
    /// </summary>
    internal SecurityServicesHandler() : this(new AldevelIndexFetcher(), new ExpandedPermissionsManager()) { }

    /// <summary>
    /// Instantiates a new <see cref="SecurityServicesHandler"/> class.
    /// </summary>
    /// <param name="p_AldevelIndexFetcher">An instance of <see cref="IAldevelIndexFetcher"/>.</param>
    /// <param name="p_ExpandedPermissionsManager">An instance of <see cref="IExpandedPermissionsManager"/>.</param>
    internal SecurityServicesHandler(IAldevelIndexFetcher p_AldevelIndexFetcher, IExpandedPermissionsManager p_ExpandedPermissionsManager)
    {
      Precondition.NotNull(p_AldevelIndexFetcher, () => p_AldevelIndexFetcher);
      Precondition.NotNull(p_ExpandedPermissionsManager, () => p_ExpandedPermissionsManager);

      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_ExpandedPermissionsManager = p_ExpandedPermissionsManager;
    }
    #endregion

    #region Public methods

    /// <summary>
    /// Refreshes the identity with the specified entity in all the indexes of an instance.
    /// </summary>
    /// <param name="p_IdentityName">The identity name.</param>
    /// <param name="p_IdentityType">The identity type.</param>
    public void RefreshSecurityCacheIdentity(string p_IdentityName, string p_IdentityType)
    {
      Precondition.NotNull(p_IdentityName, () => p_IdentityName);
      Precondition.NotNull(p_IdentityType, () => p_IdentityType);

      try
      {
        // The empty-instance check throws while this call runs, inside the try. Each entry then
        // gets the update with a provider name built from its own index.
        GetAldevelIndexesGroupedBySecurityProvider().ForEach(index =>
        {
          index.IndexCommunication.UpdateSecurityCacheEntity(p_IdentityName, p_IdentityType, ResolveSecurityProviderName(index));
        });
      }
      catch (HttpClientException e)
      {
        s_Logger.Error("An error occurred while refreshing the security cache identity [name: " + p_IdentityName + ", type: " + p_IdentityType + "].", e);
        var body = e.GetResponseBodyObject();
        // A MISSING_PARAMETER code with the missing-type message means the remote side did not
        // accept the given type, so it is reported as INVALID_TYPE. The code must match exactly,
        // but the message is matched as a case-insensitive substring.
        if (body.ErrorCode == EXCEPTION_MISSING_TYPE_ERROR_CODE && body.Message.ContainsIgnoreCase(EXCEPTION_MISSING_TYPE_ERROR_MESSAGE))
        {
          throw new AldevelApiException(HttpStatusCode.InternalServerError, "INVALID_TYPE", "The type [" + p_IdentityType + "] is not valid. You should use 'User' or 'Group' instead.");
        }
        // Any other remote HTTP error becomes SERVER_ERROR, keeping the client exception's
        // message.
        throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", e.Message);
      }
      catch (AldevelApiException)
      {
        // Keep this clause above the general catch, so InstanceNotActivatedException keeps its 412
        // status instead of being wrapped as a 500.
        throw;
      }
      catch (System.Exception exception)
      {
        s_Logger.Error("An error occurred while refreshing the security cache identity [name: " + p_IdentityName + ", type: " + p_IdentityType + "].", exception);
        throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", exception.Message);
      }
    }

    /// <summary>
    /// Refreshes all the security cache identities in all the indexes of an instance.
    /// </summary>
    public void RefreshAllSecurityCacheIdentities()
    {
      try
      {
        // ForEach stops at the first failing index. Indexes already processed stay refreshed, and
        // nothing is rolled back.
        GetAldevelIndexesCommunication().ForEach(indexCommunication =>
        {
          indexCommunication.RefreshSecurityCache();
        });
      }
      catch (AldevelApiException)
      {
        throw;
      }
      catch (System.Exception exception)
      {
        s_Logger.Error("An error occurred while refreshing all security cache identities.", exception);
        throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", exception.Message);
      }
    }

    /// <summary>
    /// Synchronizes the identity in all the indexes of an instance.
    /// </summary>
    public void SynchronizeIdentities()
    {
      try
      {
        // Validation runs first, so an instance with no indexes gets the 412 error before
        // UpdateAllEntities touches anything.
        ValidateAldevelIndexesExist();
        m_ExpandedPermissionsManager.UpdateAllEntities();
      }
      catch (AldevelApiException)
      {
        throw;
      }
      catch (System.Exception exception)
      {
        s_Logger.Error("An error occurred while synchronizing the identities.", exception);
        throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", exception.Message);
      }
    }
    /// <summary>
    /// Reactivates the disabled security identities in all the indexes of an instance.
    /// </summary>
    public void ReactivateDisabledIdentities()
    {
      try
      {
        // As with the cache refresh, a failure stops the loop and leaves earlier indexes
        // reactivated.
        GetAldevelIndexesCommunication().ForEach(indexCommunication =>
        {
          indexCommunication.ReactivateDisabledSecurityEntities();
        });
      }
      catch (AldevelApiException)
      {
        throw;
      }
      catch (System.Exception exception)
      {
        s_Logger.Error("An error occurred while activating the disabled identities.", exception);
        throw new AldevelApiException(HttpStatusCode.InternalServerError, "SERVER_ERROR", exception.Message);
      }
    }
    #endregion

    #region Private methods

    /// <summary>
    /// Gets all the Aldevel index grouped by security provider in an instance.
    /// </summary>
    /// <returns>All provider indexes</returns>
    private System.Collections.Generic.IEnumerable<IProviderIndex> GetAldevelIndexesGroupedBySecurityProvider()
    {
      // ToList makes sure the fetcher is enumerated only once, for both the emptiness test and the
      // grouping.
      var providerIndexes = m_AldevelIndexFetcher.GetAldevelSearchIndexes()
                                          .Cast<IProviderIndex>()
                                          .ToList();

      if (!providerIndexes.Any())
      {
        // Raised as InstanceNotActivatedException, which maps to 412 Precondition Failed rather
        // than 500.
        throw new InstanceNotActivatedException("No index was found for this instance. Aldevel for Sitecore must be activated for this operation.");
      }

      return providerIndexes.GroupBySecurityProvider();
    }

    /// <summary>
    /// Gets all the index communications of all Aldevel indexes of a Sitecore instance.
    /// </summary>
    /// <returns>All index communications.</returns>
    private System.Collections.Generic.IEnumerable<IIndexCommunication> GetAldevelIndexesCommunication()
    {
      // This is not an iterator, so the empty check throws at call time; the projection runs only
      // when ForEach enumerates it.
      return GetAldevelIndexesGroupedBySecurityProvider().Select(index => index.IndexCommunication);
    }

    /// <summary>
    /// Resolves the security provider name.
    /// </summary>
    /// <param name="p_SearchIndex">The search index.</param>
    /// <returns>The corresponding security provider name.</returns>
    private string ResolveSecurityProviderName(IProviderIndex p_SearchIndex)
    {
      return p_SearchIndex.IndexNamesBuilder.BuildCloudSecurityProviderName();
    }

    /// <summary>
    /// Throws an exception if no indexes are available.
    /// </summary>
    private void ValidateAldevelIndexesExist()
    {
      // Called only for its exception when no index exists; the grouped result is discarded.
      GetAldevelIndexesGroupedBySecurityProvider();
    }
    #endregion
  }
}
