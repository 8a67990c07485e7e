/*
 * Manages organization settings that are spread over three configuration files: cloud client, REST
 * and index. A document options security file is read only for the license check. Read loads all
 * three files, takes the usage analytics URL from the REST content and the source creation flag
 * from the index content, and places them over the cloud client content before normalizing. Write
 * validates the organization values and, when at least one search index exists, checks the license
 * against the request merged with the current file values. File writes are deferred to the
 * returned handle, which gives the same values to all three handlers. Document option values feed
 * only the license check and are never written here.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Configuration;
using Aldevel.Service.Api.ConfigServiceBase.Activators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using System;
using System.Linq;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization
{
  internal class OrganizationConfigurator : IOrganizationConfigurator
  {
    private readonly IModelValidator<OrganizationConfigurationValues> m_ModelValidator;

    private readonly IConfigurationFileHandler<OrganizationConfigurationValues> m_CloudClientFileHandler;
    private readonly IConfigurationFileHandler<OrganizationConfigurationValues> m_RestFileHandler;
    private readonly IConfigurationFileHandler<OrganizationConfigurationValues> m_IndexFileHandler;
    /// <summary>
    /// This handler is only read, to fill missing document options before the license check.
    /// </summary>
    private readonly IConfigurationFileHandler<DocumentOptionsConfigurationValues> m_SecurityHandler;

    private readonly ICloudLicenseValidator m_CloudLicenseValidator;
    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    internal OrganizationConfigurator(IModelValidator<OrganizationConfigurationValues> p_ModelValidator, IConfigurationFileHandler<OrganizationConfigurationValues> p_CloudClientFileHandler, IConfigurationFileHandler<OrganizationConfigurationValues> p_RestConfigurationFileHandler, IConfigurationFileHandler<OrganizationConfigurationValues> p_IndexConfigurationFileHandler, IConfigurationFileHandler<DocumentOptionsConfigurationValues> p_SecurityHandler, ICloudLicenseValidator p_CloudLicenseValidator, IAldevelIndexFetcher p_AldevelIndexFetcher)
    {
      Precondition.NotNull(p_ModelValidator, () => () => p_ModelValidator);
      Precondition.NotNull(p_CloudClientFileHandler, () => () => p_CloudClientFileHandler);
      Precondition.NotNull(p_RestConfigurationFileHandler, () => () => p_RestConfigurationFileHandler);
      Precondition.NotNull(p_IndexConfigurationFileHandler, () => () => p_IndexConfigurationFileHandler);
      Precondition.NotNull(p_SecurityHandler, () => () => p_SecurityHandler);
      Precondition.NotNull(p_CloudLicenseValidator, () => () => p_CloudLicenseValidator);
      Precondition.NotNull(p_AldevelIndexFetcher, () => () => p_AldevelIndexFetcher);

      m_ModelValidator = p_ModelValidator;
      m_CloudClientFileHandler = p_CloudClientFileHandler;
      m_RestFileHandler = p_RestConfigurationFileHandler;
      m_IndexFileHandler = p_IndexConfigurationFileHandler;
      m_SecurityHandler = p_SecurityHandler;
      m_CloudLicenseValidator = p_CloudLicenseValidator;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
    }

    public OrganizationConfigurationValues Read()
    {
      var cloudClientContent = m_CloudClientFileHandler.ReadConfigurationFile();
      var restContent = m_RestFileHandler.ReadConfigurationFile();
      var indexContent = m_IndexFileHandler.ReadConfigurationFile();

      // The cloud client content is the base model, and only these two fields are taken from the
      // other files.
      cloudClientContent.UsageAnalyticsEndpointUrl = restContent.UsageAnalyticsEndpointUrl;
      cloudClientContent.DisableSourceCreation = indexContent.DisableSourceCreation;

      return m_ModelValidator.EnsureIsValid(cloudClientContent);
    }

    public IConfiguratorHandle Write(OrganizationConfigurationWithOptionsValues p_Values)
    {
      // The document options part of the request serves only the license validation below.
      var orgValues = p_Values.OrganizationConfigurationValues;
      var docValues = p_Values.DocumentOptionsConfigurationValues;

      m_ModelValidator.Validate(orgValues);
      // The license check runs only when indexes are found; when fetching them fails, the check is
      // skipped and Write still returns a handle.
      if (IsAldevelActivated())
      {
        // Both merges read the files again at this moment, so the check sees the request laid over
        // the current file values.
        m_CloudLicenseValidator.Validate(MergeWithFileValues(orgValues), MergeWithFileValues(docValues));
      }

      Action commitAction = () =>
      {
        // The three files are updated in this order, each receiving the whole unmerged request
        // model.
        m_CloudClientFileHandler.UpdateConfigurationFile(orgValues);
        m_RestFileHandler.UpdateConfigurationFile(orgValues);
        m_IndexFileHandler.UpdateConfigurationFile(orgValues);
      };

      return new DelegateConfiguratorHandle(commitAction);
    }

    private bool IsAldevelActivated()
    {
      try
      {
        // Any returns true when at least one index is returned.
        return m_AldevelIndexFetcher.GetAldevelSearchIndexes().Any();
      }
      catch
      {
        // Any exception from the fetcher counts as not activated.
        return false;
      }
    }

    /// <summary>
    /// Merge null values of the passed in organization configuration with the values of the current organization configuration.
    /// </summary>
    /// <param name="p_ActualValues">The organization configuration</param>
    private OrganizationConfigurationValues MergeWithFileValues(OrganizationConfigurationValues p_ActualValues)
    {
      // The fallback values come from Read, so they have already been through the validator's
      // normalization.
      var fileValues = Read();
      // Null or empty request strings fall back to the file. For example, a request with ApiKey
      // "k2" and no OrganizationId, over a file holding OrganizationId "org1", yields ApiKey "k2"
      // and OrganizationId "org1". DisableSourceCreation uses ??, so an explicit false in the
      // request is kept.
      return new OrganizationConfigurationValues
      {
        ApiKey = !string.IsNullOrEmpty(p_ActualValues.ApiKey) ? p_ActualValues.ApiKey : fileValues.ApiKey,
        IndexingEndpointUrl = !string.IsNullOrEmpty(p_ActualValues.IndexingEndpointUrl) ? p_ActualValues.IndexingEndpointUrl : fileValues.IndexingEndpointUrl,
        OrganizationId = !string.IsNullOrEmpty(p_ActualValues.OrganizationId) ? p_ActualValues.OrganizationId : fileValues.OrganizationId,
        PlatformEndpointUrl = !string.IsNullOrEmpty(p_ActualValues.PlatformEndpointUrl) ? p_ActualValues.PlatformEndpointUrl : fileValues.PlatformEndpointUrl,
        SearchApiKey = !string.IsNullOrEmpty(p_ActualValues.SearchApiKey) ? p_ActualValues.SearchApiKey : fileValues.SearchApiKey,
        UsageAnalyticsEndpointUrl = !string.IsNullOrEmpty(p_ActualValues.UsageAnalyticsEndpointUrl) ? p_ActualValues.UsageAnalyticsEndpointUrl : fileValues.UsageAnalyticsEndpointUrl,
        DisableSourceCreation = p_ActualValues.DisableSourceCreation ?? fileValues.DisableSourceCreation
      };
    }

    /// <summary>
    /// Merge null values of the passed in document option configuration with the values of the current document option configuration.
    /// </summary>
    /// <param name="p_ActualValues">The document option configuration</param>
    private DocumentOptionsConfigurationValues MergeWithFileValues(DocumentOptionsConfigurationValues p_ActualValues)
    {
      // The security file is read directly, without a validator, so its IndexPermissions may be
      // null.
      var fileValues = m_SecurityHandler.ReadConfigurationFile();
      // Only IndexPermissions is merged, so BodyIndexing stays null in the model passed to the
      // license check.
      return new DocumentOptionsConfigurationValues
      {
        IndexPermissions = p_ActualValues.IndexPermissions ?? fileValues.IndexPermissions
      };
    }
  }
}
