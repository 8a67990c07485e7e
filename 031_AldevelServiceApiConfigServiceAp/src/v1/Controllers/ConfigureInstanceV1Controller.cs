/*
 * Exposes HTTP endpoints under the "configure" prefix that read and write five configuration
 * sections: organization, farm, credentials, document options and proxy. Each section uses a new
 * configurator from the injected factory. Reads call Read and map the values into response models.
 * Writes map request models into configuration values and call Write, which returns a handle.
 * Update collects every handle and calls Apply only after all Writes have returned. It then logs a
 * product-configured metric if search indexes can be found. Organization reads combine stored
 * values with settings and with a push upload URL fetched separately.
 */
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Http;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.ConfigService.Api.v1.Models;
using Aldevel.Service.Api.ConfigServiceBase.Activators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Organization;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.Proxy;
using Aldevel.Service.Api.ConfigServiceBase.Configurators.SitecoreCredentials;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers;
using Aldevel.Service.Api.ConfigServiceBase.Fetchers.Models;
using Aldevel.Service.Api.Framework.Controllers;
using Aldevel.Service.Api.Framework.Exceptions;
using Aldevel.Service.Api.Framework.Headers;
using Aldevel.Service.Api.Framework.Routes.Attributes;
using Aldevel.SearchProvider.Applications.Metrics;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.UsageAnalyticsClient.ProductMetrics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Web.Http;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Controllers
{
  [AldevelRoutePrefix("configure")]
  public class ConfigureInstanceV1Controller : AldevelVersionedController
  {
    private readonly IConfiguratorFactory m_ConfiguratorFactory;

    private readonly IAldevelSettings m_AldevelSettings;

    /// <summary>
    /// Holds the logger built by the factory in the constructor; the factory itself is not kept.
    /// </summary>
    private readonly IProductMetricsLogger m_ProductMetricsLogger;

    private readonly IPackageEventMetadataFactory m_PackageEventMetadataFactory;

    private readonly IAldevelIndexFetcher m_AldevelIndexFetcher;

    private readonly IHttpHeadersHelper m_HttpHeadersHelper;

    private readonly IHttpContextProvider m_HttpContextProvider;

    private readonly IOrganizationsServiceFetcher m_OrganizationsServiceFetcher;

    /// <summary>
    /// Wires in the default implementation of every dependency.
    /// </summary>
    public ConfigureInstanceV1Controller()
      : this(new ConfiguratorFactory(),
            new AldevelSettings(new SettingsWrapper()),
            new ProductMetricsLoggerFactory(),
            new PackageEventMetadataFactory(),
            new AldevelIndexFetcher(),
            new HttpHeadersHelper(),
            new HttpContextProvider(),
            new OrganizationsServiceFetcher())
    {
    }

    internal ConfigureInstanceV1Controller(IConfiguratorFactory p_ConfiguratorFactory,
      IAldevelSettings p_AldevelSettings,
      IProductMetricsLoggerFactory p_ProductMetricsLoggerFactory,
      IPackageEventMetadataFactory p_PackageEventMetadataFactory,
      IAldevelIndexFetcher p_AldevelIndexFetcher,
      IHttpHeadersHelper p_HttpHeadersHelper,
      IHttpContextProvider p_HttpContextProvider,
      IOrganizationsServiceFetcher p_OrganizationsServiceFetcher)
    {
      // Each dependency passes through Precondition.NotNull before any field is assigned, so the
      // logger factory is checked before it is used.
      Precondition.NotNull(() => p_ConfiguratorFactory);
      Precondition.NotNull(() => p_AldevelSettings);
      Precondition.NotNull(() => p_ProductMetricsLoggerFactory);
      Precondition.NotNull(() => p_PackageEventMetadataFactory);
      Precondition.NotNull(() => p_AldevelIndexFetcher);
      Precondition.NotNull(() => p_HttpHeadersHelper);
      Precondition.NotNull(() => p_HttpContextProvider);
      Precondition.NotNull(() => p_OrganizationsServiceFetcher);

      m_ConfiguratorFactory = p_ConfiguratorFactory;
      m_AldevelSettings = p_AldevelSettings;
      m_ProductMetricsLogger = p_ProductMetricsLoggerFactory.CreateProductMetricsLogger();
      m_PackageEventMetadataFactory = p_PackageEventMetadataFactory;
      m_AldevelIndexFetcher = p_AldevelIndexFetcher;
      m_HttpHeadersHelper = p_HttpHeadersHelper;
      m_HttpContextProvider = p_HttpContextProvider;
      m_OrganizationsServiceFetcher = p_OrganizationsServiceFetcher;
    }

    /// <summary>
    /// Returns only the document options section. When Read gives null, BodyIndexing is reported as
    /// "None" and IndexPermissions as null.
    /// </summary>
    [HttpGet]
    [AldevelRoute("documentoptions")]
    public GetDocumentOptionsResponse GetDocumentOptions()
    {
      var documentOptionsConfigurator = m_ConfiguratorFactory.CreateDocumentOptions();
      return ConvertToGetDocumentOptionsResponse(documentOptionsConfigurator.Read());
    }

    /// <summary>
    /// Uses the same merged organization read as Get, so the endpoint URLs have already been paired
    /// with their settings and the push upload URL comes from the organizations service. Keys, the
    /// organization ID and DisableSourceCreation are not part of this model.
    /// </summary>
    [HttpGet]
    [AldevelRoute("endpoints")]
    public PlatformEndpointsModel GetPlatformEndpoints()
    {
      var organization = ReadOrganizationConfigurationValues();
      return GetPlatformEndpointsModel(organization);
    }

    /// <summary>
    /// Reads all five sections, each through a freshly created configurator, and maps each into its
    /// response model. The converters do not copy the organization's API keys or the stored
    /// password into the response.
    /// </summary>
    [HttpGet]
    [AldevelRoute("")]
    public GetConfigureResponse Get()
    {
      OrganizationConfigurationValues organization = ReadOrganizationConfigurationValues();
      FarmConfigurationValues farm = m_ConfiguratorFactory.CreateFarm().Read();
      SitecoreCredentialsConfigurationValues sitecoreCredentials = m_ConfiguratorFactory.CreateSitecoreCredentials().Read();
      DocumentOptionsConfigurationValues documentOptions = m_ConfiguratorFactory.CreateDocumentOptions().Read();
      ProxyConfigurationValues proxy = m_ConfiguratorFactory.CreateProxy().Read();

      return new GetConfigureResponse
      {
        Organization = ConvertToGetOrganizationResponse(organization),
        Farm = ConvertToGetFarmResponse(farm),
        SitecoreCredentials = ConvertToGetSitecoreCredentialsResponse(sitecoreCredentials),
        DocumentOptions = ConvertToGetDocumentOptionsResponse(documentOptions),
        Proxy = ConvertToGetProxyResponse(proxy)
      };
    }

    /// <summary>
    /// Builds organization values from the stored ones. If Read returns null, the ID and keys
    /// become null and DisableSourceCreation becomes false. Each endpoint URL is passed to
    /// StringUtilities.OrDefault together with its matching Cloud*Uri setting, so a null stored
    /// organization still yields whatever those calls return for a null value.
    /// </summary>
    private OrganizationConfigurationValues ReadOrganizationConfigurationValues()
    {
      var organization = m_ConfiguratorFactory.CreateOrganization().Read();
      // The push upload URL always comes from the organizations service and never from the stored
      // organization values. It is null when the fetcher returns null.
      var pushApiUploadUrlModel = m_OrganizationsServiceFetcher.GetPushApiUploadUrl();

      return new OrganizationConfigurationValues
      {
        OrganizationId = organization?.OrganizationId,
        ApiKey = organization?.ApiKey,
        SearchApiKey = organization?.SearchApiKey,
        IndexingEndpointUrl = StringUtilities.OrDefault(organization?.IndexingEndpointUrl, m_AldevelSettings.CloudIndexingEndpointUri),
        PlatformEndpointUrl = StringUtilities.OrDefault(organization?.PlatformEndpointUrl, m_AldevelSettings.CloudPlatformEndpointUri),
        UsageAnalyticsEndpointUrl = StringUtilities.OrDefault(organization?.UsageAnalyticsEndpointUrl, m_AldevelSettings.CloudUsageAnalyticsEndpointUri),
        ApiEndpointUrl = StringUtilities.OrDefault(organization?.ApiEndpointUrl, m_AldevelSettings.CloudApiEndpointUri),
        PushApiUploadUrl = pushApiUploadUrlModel?.PushApiUploadUrl,
        DisableSourceCreation = organization?.DisableSourceCreation ?? false
      };
    }

    [HttpPut]
    [AldevelRoute("")]
    public void Update([FromBody] ConfigureInstanceModel p_Parameters)
    {
      var appliableConfigurators = new List<IConfiguratorHandle>();

      // A null body can come from malformed JSON. It is rejected before any configurator is
      // created or written.
      if (p_Parameters == null)
      {
        throw new InvalidApiModelException("The request body must not be empty. Verify that the JSON syntax is valid.");
      }

      // Sections left null in the body are not touched. Writes run in the order organization,
      // farm, credentials, document options, proxy, and the handles are applied later in that same
      // order.
      if (p_Parameters.Organization != null)
      {
        OrganizationConfigurationValues organizationConfigurationValues = GetOrganizationConfigurationValues(p_Parameters.Organization);
        // The organization write also receives the document options. When the request has none, an
        // empty DocumentOptionsConfigurationValues is used instead, so the organization
        // configurator never gets a null options object.
        DocumentOptionsConfigurationValues documentOptionsConfigurationValues = GetDocumentOptionsConfigurationValues(p_Parameters.DocumentOptions);

        OrganizationConfigurationWithOptionsValues withOptionsValues = new OrganizationConfigurationWithOptionsValues
        {
          OrganizationConfigurationValues = organizationConfigurationValues,
          DocumentOptionsConfigurationValues = documentOptionsConfigurationValues ?? new DocumentOptionsConfigurationValues()
        };
        appliableConfigurators.Add(m_ConfiguratorFactory.CreateOrganization().Write(withOptionsValues));
      }

      if (p_Parameters.Farm != null)
      {
        FarmConfigurationValues farmConfigurationValues = GetFarmConfigurationValues(p_Parameters.Farm);
        appliableConfigurators.Add(m_ConfiguratorFactory.CreateFarm().Write(farmConfigurationValues));
      }

      if (p_Parameters.SitecoreCredentials != null)
      {
        SitecoreCredentialsConfigurationValues sitecoreCredentialsConfigurationValues = GetSitecoreCredentialsConfigurationValues(p_Parameters.SitecoreCredentials);
        appliableConfigurators.Add(m_ConfiguratorFactory.CreateSitecoreCredentials().Write(sitecoreCredentialsConfigurationValues));
      }

      // Document options present in the request are therefore converted twice: once inside the
      // organization write above, and again here for their own write.
      if (p_Parameters.DocumentOptions != null)
      {
        DocumentOptionsConfigurationValues documentOptionsConfigurationValues = GetDocumentOptionsConfigurationValues(p_Parameters.DocumentOptions);
        appliableConfigurators.Add(m_ConfiguratorFactory.CreateDocumentOptions().Write(documentOptionsConfigurationValues));
      }

      if (p_Parameters.Proxy != null)
      {
        ProxyConfigurationValues proxyConfigurationValues = GetProxyConfigurationValues(p_Parameters.Proxy);
        appliableConfigurators.Add(m_ConfiguratorFactory.CreateProxy().Write(proxyConfigurationValues));
      }

      // only apply and log after everything has been validated successfully
      appliableConfigurators.ForEach(handle => handle.Apply());
      // Runs only after every handle has been applied. The metadata gets false as its first
      // argument and whether the request carries the command-center origin header as its second.
      if (IsAldevelActivated())
      {
        m_ProductMetricsLogger.LogProductConfiguredEvent(m_PackageEventMetadataFactory.CreatePackageConfiguredEventMetadata(false, IsFromCommandCenter()));
      }
    }

    /// <summary>
    /// Takes the credentials from the x-SitecoreUsername and x-SitecorePassword headers. Missing or
    /// whitespace-only values throw MISSING_SITECORE_CREDENTIALS before any configurator is
    /// created. Nothing is written, because only ValidateCredentials is called. Invalid credentials
    /// produce a 400 INVALID_CREDENTIALS error whose message includes the username but not the
    /// password, so a normal return always carries Valid = true.
    /// </summary>
    [HttpGet]
    [AldevelRoute("ValidateSitecoreCredentials")]
    public GetValidateSitecoreCredentialsResponse ValidateSitecoreCredentials(
      [FromHeader(Name = "x-SitecoreUsername")] string p_SitecoreUsername,
      [FromHeader(Name = "x-SitecorePassword")] string p_SitecorePassword
    )
    {
      if (String.IsNullOrWhiteSpace(p_SitecoreUsername) || String.IsNullOrWhiteSpace(p_SitecorePassword))
      {
        throw new CouldNotActivateInstanceException(
          "MISSING_SITECORE_CREDENTIALS",
          "You must provide the Sitecore credentials to process this request."
        );
      }
      // Builds the same model type that Update receives, so the shared converter can produce the
      // configuration values.
      var sitecoreCredentialsModel = new SitecoreCredentialsModel()
      {
        Username = p_SitecoreUsername,
        Password = p_SitecorePassword
      };
      var sitecoreCredentialsConfigurationValues = GetSitecoreCredentialsConfigurationValues(sitecoreCredentialsModel);

      var sitecoreCredentialsConfigurator = m_ConfiguratorFactory.CreateSitecoreCredentials();
      bool credentialsAreValid = sitecoreCredentialsConfigurator.ValidateCredentials(sitecoreCredentialsConfigurationValues);
      if (!credentialsAreValid)
      {
        throw new AldevelApiException(HttpStatusCode.BadRequest,
        "INVALID_CREDENTIALS",
        $"The provided credentials for username '{p_SitecoreUsername}' are invalid. Make sure the domain and username are correct and use the domain\\username format.");
      }

      return new GetValidateSitecoreCredentialsResponse
      {
        Valid = true
      };
    }

    #region Helpers - Convert from a ConfigurationValue to a Model

    /// <summary>
    /// A null input gives a response with every string null and DisableSourceCreation false. ApiKey
    /// and SearchApiKey are never copied.
    /// </summary>
    private GetOrganizationResponse ConvertToGetOrganizationResponse(OrganizationConfigurationValues p_Values)
    {
      return new GetOrganizationResponse
      {
        OrganizationId = p_Values?.OrganizationId,
        PlatformEndpointUrl = p_Values?.PlatformEndpointUrl,
        IndexingEndpointUrl = p_Values?.IndexingEndpointUrl,
        UsageAnalyticsEndpointUrl = p_Values?.UsageAnalyticsEndpointUrl,
        ApiEndpointUrl = p_Values?.ApiEndpointUrl,
        PushApiUploadUrl = p_Values?.PushApiUploadUrl,
        DisableSourceCreation = p_Values?.DisableSourceCreation ?? false
      };
    }

    /// <summary>
    /// EffectiveName comes only from Read; the write path in GetFarmConfigurationValues sets only
    /// Name.
    /// </summary>
    private GetFarmResponse ConvertToGetFarmResponse(FarmConfigurationValues p_Values)
    {
      return new GetFarmResponse
      {
        Name = p_Values?.Name,
        EffectiveName = p_Values?.EffectiveName,
      };
    }

    /// <summary>
    /// Only the username is returned, and the stored password is left out.
    /// </summary>
    private GetSitecoreCredentialsResponse ConvertToGetSitecoreCredentialsResponse(SitecoreCredentialsConfigurationValues p_Values)
    {
      return new GetSitecoreCredentialsResponse
      {
        Username = p_Values?.Username,
      };
    }

    /// <summary>
    /// Uses the literal "None" for BodyIndexing when no options are stored, while IndexPermissions
    /// becomes null in that case.
    /// </summary>
    private GetDocumentOptionsResponse ConvertToGetDocumentOptionsResponse(DocumentOptionsConfigurationValues p_Values)
    {
      return new GetDocumentOptionsResponse
      {
        BodyIndexing = p_Values != null ? p_Values.BodyIndexing : "None",
        IndexPermissions = p_Values?.IndexPermissions,
      };
    }

    private GetProxyResponse ConvertToGetProxyResponse(ProxyConfigurationValues p_Values)
    {
      return new GetProxyResponse
      {
        BypassAldevelForSitecoreProxy = p_Values?.BypassAldevelForSitecoreProxy,
      };
    }

    /// <summary>
    /// Carries the same endpoint fields as the organization response, without OrganizationId or
    /// DisableSourceCreation.
    /// </summary>
    private PlatformEndpointsModel GetPlatformEndpointsModel(OrganizationConfigurationValues p_Values)
    {
      return new PlatformEndpointsModel
      {
        PlatformEndpointUrl = p_Values?.PlatformEndpointUrl,
        IndexingEndpointUrl = p_Values?.IndexingEndpointUrl,
        UsageAnalyticsEndpointUrl = p_Values?.UsageAnalyticsEndpointUrl,
        ApiEndpointUrl = p_Values?.ApiEndpointUrl,
        PushApiUploadUrl = p_Values?.PushApiUploadUrl
      };
    }

    #endregion

    #region Helpers - Convert from a Model to a ConfigurationValue

    /// <summary>
    /// Each model-to-values converter returns null for a null model. Update calls them only for
    /// non-null sections, except for document options at the organization step, where a null result
    /// is replaced.
    /// </summary>
    private OrganizationConfigurationValues GetOrganizationConfigurationValues(OrganizationModel p_Model)
    {
      if (p_Model == null)
      {
        return null;
      }

      return new OrganizationConfigurationValues
      {
        ApiKey = p_Model.ApiKey,
        IndexingEndpointUrl = p_Model.IndexingEndpointUrl,
        OrganizationId = p_Model.OrganizationId,
        PlatformEndpointUrl = p_Model.PlatformEndpointUrl,
        SearchApiKey = p_Model.SearchApiKey,
        UsageAnalyticsEndpointUrl = p_Model.UsageAnalyticsEndpointUrl,
        ApiEndpointUrl = p_Model.ApiEndpointUrl,
        PushApiUploadUrl = p_Model?.PushApiUploadUrl,
        DisableSourceCreation = p_Model.DisableSourceCreation
      };
    }

    /// <summary>
    /// Only Name is carried into the write; EffectiveName is not settable from a request here.
    /// </summary>
    private FarmConfigurationValues GetFarmConfigurationValues(FarmModel p_Model)
    {
      if (p_Model == null)
      {
        return null;
      }

      return new FarmConfigurationValues
      {
        Name = p_Model.Name
      };
    }

    private SitecoreCredentialsConfigurationValues GetSitecoreCredentialsConfigurationValues(SitecoreCredentialsModel p_Model)
    {
      if (p_Model == null)
      {
        return null;
      }

      return new SitecoreCredentialsConfigurationValues
      {
        Username = p_Model.Username,
        Password = p_Model.Password
      };
    }

    private DocumentOptionsConfigurationValues GetDocumentOptionsConfigurationValues(DocumentOptionsModel p_Model)
    {
      if (p_Model == null)
      {
        return null;
      }

      return new DocumentOptionsConfigurationValues
      {
        BodyIndexing = p_Model.BodyIndexing,
        IndexPermissions = p_Model.IndexPermissions
      };
    }

    private ProxyConfigurationValues GetProxyConfigurationValues(ProxyModel p_Model)
    {
      if (p_Model == null)
      {
        return null;
      }

      return new ProxyConfigurationValues
      {
        BypassAldevelForSitecoreProxy = p_Model.BypassAldevelForSitecoreProxy,
      };
    }
    #endregion

    /// <summary>
    /// An exception of any type from the index fetcher is caught and treated as not activated. A
    /// failed index lookup therefore never fails Update; it only skips the metric.
    /// </summary>
    private bool IsAldevelActivated()
    {
      try
      {
        return m_AldevelIndexFetcher.GetAldevelSearchIndexes().Any();
      }
      catch
      {
        return false;
      }
    }

    /// <summary>
    /// Returns false when there is no current HTTP context or request. Otherwise the header helper
    /// decides from the request headers.
    /// </summary>
    private bool IsFromCommandCenter()
    {
      bool isAldevelOriginCommandCenter = false;

      IHttpRequest request = m_HttpContextProvider.GetCurrent()
                                                  ?.Request;
      if (request != null)
      {
        isAldevelOriginCommandCenter = m_HttpHeadersHelper.IsAldevelOriginCommandCenter(request.Headers);
      }

      return isAldevelOriginCommandCenter;
    }
  }
}
