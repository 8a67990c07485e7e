using System.Collections.Generic;
using Aldevel.AbstractLayer.Communication;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClient.Cache;
using Aldevel.CloudPlatformClient.Conversion;
using Aldevel.CloudPlatformClient.FieldsManagement;
using Aldevel.CloudPlatformClient.SecurityCacheManagement;
using Aldevel.CloudPlatformClient.SecurityProviderManagement;
using Aldevel.CloudPlatformClient.SourceManagement;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.Communication;
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Connection;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Rebuild;
using Aldevel.Framework.Utils;

namespace Aldevel.CloudPlatformClient.IndexAdministration
{
  /// <summary>
  /// Factory to create an instance of index administration for the cloud platform implementation.
  /// </summary>
  public class CloudPlatformAdminModuleFactory : ICloudPlatformAdminModuleFactory
  {
    #region Private Fields

    /// <summary>
    /// Saves the configuration for the current index.
    /// </summary>
    private readonly AldevelIndexConfiguration m_Configuration;

    /// <summary>
    /// Saves the field name translator.
    /// </summary>
    private readonly IFieldNameTranslator m_FieldNameTranslator;

    /// <summary>
    /// Saves the cloud platform fields handler factory.
    /// </summary>
    private readonly ICloudPlatformFieldsHandlerFactory m_CloudPlatformFieldsHandlerFactory;

    /// <summary>
    /// Saves the security provider handler factory.
    /// </summary>
    private readonly ISecurityProviderHandlerFactory m_SecurityProviderHandlerFactory;

    /// <summary>
    /// Saves the security cache handler factory.
    /// </summary>
    private readonly ISecurityCacheHandlerFactory m_SecurityCacheHandlerFactory;

    /// <summary>
    /// Saves the cloud platform source handler factory.
    /// </summary>
    private readonly ICloudPlatformSourceHandlerFactory m_CloudPlatformSourceHandlerFactory;

    /// <summary>
    /// Saves the cloud platform mappings handler factory.
    /// </summary>
    private readonly ICloudPlatformMappingsHandlerFactory m_CloudPlatformMappingsHandlerFactory;

    #endregion

    /// <summary>
    /// Initializes a new instance of the CloudPlatformAdminModuleFactory class.
    /// </summary>
    /// <param name="p_Configuration">Configuration for the Aldevel index.</param>
    /// <param name="p_IndexDatabases">Index databases.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
    /// <param name="p_IndexDatabaseProperties">The properties of the index database.</param>
    /// <param name="p_SitecoreContext">The Sitecore context.</param>
    /// <param name="p_PipelineRunnerHandler">The Sitecore pipeline runner handler.</param>
    /// <param name="p_AldevelFieldMap">The Aldevel field map.</param>
    /// <param name="p_UrlUtilities">The URL utilities.</param>
    public CloudPlatformAdminModuleFactory(AldevelIndexConfiguration p_Configuration,
                                           IEnumerable<IDatabaseWrapper> p_IndexDatabases,
                                           IFieldNameTranslator p_FieldNameTranslator,
                                           IFieldFetcherFactory p_FieldFetcherFactory,
                                           IIndexDatabaseProperties p_IndexDatabaseProperties,
                                           ISitecoreContext p_SitecoreContext,
                                           IPipelineRunnerHandler p_PipelineRunnerHandler,
                                           IAldevelFieldMap p_AldevelFieldMap,
                                           IUrlUtilities p_UrlUtilities)
      : this(p_Configuration,
             p_FieldNameTranslator,
             new CloudPlatformFieldsHandlerFactory(new FieldsHandlerUtility(p_Configuration, p_IndexDatabases, p_FieldNameTranslator.IndexNamesBuilder.GetIndexName(), new FacetItemsFetcher(p_SitecoreContext), p_FieldFetcherFactory, p_FieldNameTranslator, p_AldevelFieldMap, p_PipelineRunnerHandler, new FieldsCacheHandler()), new CloudFieldConfigConverter(p_Configuration.MultipleValueSeparator), p_IndexDatabaseProperties),
             new SecurityProviderHandlerFactory(p_IndexDatabaseProperties),
             new SecurityCacheHandlerFactory(),
             new CloudPlatformSourceHandlerFactory(),
             new CloudPlatformMappingsHandlerFactory(),
             p_UrlUtilities)
    {
      // The configuration check runs only after the chained constructor has already read
      // p_Configuration.MultipleValueSeparator and called p_FieldNameTranslator.IndexNamesBuilder,
      // so a null there surfaces as a NullReferenceException from the argument list rather than as
      // this precondition failure.
      Precondition.NotNull(p_Configuration, () => p_Configuration);
      // The chained constructor already checks p_UrlUtilities, so this repeats that rule; the
      // value itself is never stored in a field.
      Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);
    }

    /// <summary>
    /// Initializes a new instance of the CloudPlatformAdminModuleFactory class.
    /// </summary>
    /// <param name="p_Configuration">Configuration for the Aldevel index.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_CloudPlatformFieldsHandlerFactory">The cloud platform fields handler factory.</param>
    /// <param name="p_SecurityProviderHandlerFactory">The security provider handler factory.</param>
    /// <param name="p_SecurityCacheHandlerFactory">The security cache handler factory.</param>
    /// <param name="p_CloudPlatformSourceHandlerFactory">The cloud platform source handler factory</param>
    /// <param name="p_UrlUtilities">The URL utilities.</param>
    public CloudPlatformAdminModuleFactory(AldevelIndexConfiguration p_Configuration,
                                           IFieldNameTranslator p_FieldNameTranslator,
                                           ICloudPlatformFieldsHandlerFactory p_CloudPlatformFieldsHandlerFactory,
                                           ISecurityProviderHandlerFactory p_SecurityProviderHandlerFactory,
                                           ISecurityCacheHandlerFactory p_SecurityCacheHandlerFactory,
                                           ICloudPlatformSourceHandlerFactory p_CloudPlatformSourceHandlerFactory,
                                           IUrlUtilities p_UrlUtilities)
      : this(p_Configuration, p_FieldNameTranslator, p_CloudPlatformFieldsHandlerFactory, p_SecurityProviderHandlerFactory, p_SecurityCacheHandlerFactory, p_CloudPlatformSourceHandlerFactory, new CloudPlatformMappingsHandlerFactory(), p_UrlUtilities)
    {
    }

    /// <summary>
    /// Initializes a new instance of the CloudPlatformAdminModuleFactory class.
    /// </summary>
    /// <param name="p_Configuration">Configuration for the Aldevel index.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_CloudPlatformFieldsHandlerFactory">The cloud platform fields handler factory.</param>
    /// <param name="p_SecurityProviderHandlerFactory">The security provider handler factory.</param>
    /// <param name="p_SecurityCacheHandlerFactory">The security cache handler factory.</param>
    /// <param name="p_CloudPlatformSourceHandlerFactory">The cloud platform source handler factory.</param>
    /// <param name="p_CloudPlatformMappingsHandlerFactory">The cloud platform mapping handler factory.</param>
    /// <param name="p_UrlUtilities">The URL utilities.</param>
    internal CloudPlatformAdminModuleFactory(AldevelIndexConfiguration p_Configuration,
                                             IFieldNameTranslator p_FieldNameTranslator,
                                             ICloudPlatformFieldsHandlerFactory p_CloudPlatformFieldsHandlerFactory,
                                             ISecurityProviderHandlerFactory p_SecurityProviderHandlerFactory,
                                             ISecurityCacheHandlerFactory p_SecurityCacheHandlerFactory,
                                             ICloudPlatformSourceHandlerFactory p_CloudPlatformSourceHandlerFactory,
                                             ICloudPlatformMappingsHandlerFactory p_CloudPlatformMappingsHandlerFactory,
                                             IUrlUtilities p_UrlUtilities)
    {
      // All seven collaborators must be non-null because CreateAdminModule calls each one without
      // further checks.
      Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
      Precondition.NotNull(p_CloudPlatformFieldsHandlerFactory, () => p_CloudPlatformFieldsHandlerFactory);
      Precondition.NotNull(p_SecurityCacheHandlerFactory, () => p_SecurityCacheHandlerFactory);
      Precondition.NotNull(p_SecurityProviderHandlerFactory, () => p_SecurityProviderHandlerFactory);
      Precondition.NotNull(p_CloudPlatformSourceHandlerFactory, () => p_CloudPlatformSourceHandlerFactory);
      Precondition.NotNull(p_CloudPlatformMappingsHandlerFactory, () => p_CloudPlatformMappingsHandlerFactory);
      Precondition.NotNull(p_UrlUtilities, () => p_UrlUtilities);

      m_Configuration = p_Configuration;
      // The field name translator is kept for the admin module itself and is not handed to any of
      // the handler factories here.
      m_FieldNameTranslator = p_FieldNameTranslator;
      m_CloudPlatformFieldsHandlerFactory = p_CloudPlatformFieldsHandlerFactory;
      m_SecurityProviderHandlerFactory = p_SecurityProviderHandlerFactory;
      m_SecurityCacheHandlerFactory = p_SecurityCacheHandlerFactory;
      m_CloudPlatformSourceHandlerFactory = p_CloudPlatformSourceHandlerFactory;
      m_CloudPlatformMappingsHandlerFactory = p_CloudPlatformMappingsHandlerFactory;
    }

    #region Implementation of ICloudPlatformAdminModuleFactory

    /// <summary>
    /// Creates a cloud platform admin module.
    /// </summary>
    /// <param name="p_CloudPlatformClient">Cloud platform client.</param>
    /// <returns>Cloud platform admin module.</returns>
    public ICloudPlatformAdminModule CreateAdminModule(ICloudPlatformClient p_CloudPlatformClient)
    {
      // Every handler below is bound to this same client, so a null client must be rejected before
      // any handler is built.
      Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);

      // The fields handler is the only one given a batch size, taken from the index configuration,
      // which is why m_Configuration must be set before this call.
      ICloudPlatformFieldsHandler cloudFieldsHandler = m_CloudPlatformFieldsHandlerFactory.CreateFieldsHandler(p_CloudPlatformClient, m_Configuration.FieldsBatchSize);
      // The five handlers are independent of each other here; their creation order carries no
      // dependency and could be rearranged.
      ICloudPlatformSecurityCacheHandler cloudPlatformSecurityCacheHandler = m_SecurityCacheHandlerFactory.CreateSecurityCacheHandler(p_CloudPlatformClient);
      ICloudPlatformSecurityProviderHandler cloudPlatformSecurityProviderHandler = m_SecurityProviderHandlerFactory.CreateSecurityProviderHandler(p_CloudPlatformClient);
      ICloudPlatformSourceHandler cloudPlatformSourceHandler = m_CloudPlatformSourceHandlerFactory.CreateSourceHandler(p_CloudPlatformClient);
      ICloudPlatformMappingsHandler cloudPlatformMappingsHandler = m_CloudPlatformMappingsHandlerFactory.CreateMappingsHandler(p_CloudPlatformClient);

      // The monitor, client, resource cache factories and the status reporter are created fresh
      // for every module, while the critical exception handler is the single shared instance.
      return new CloudPlatformAdminModule(m_Configuration, cloudFieldsHandler, cloudPlatformSecurityProviderHandler, cloudPlatformSecurityCacheHandler, cloudPlatformSourceHandler, cloudPlatformMappingsHandler,
                                          m_FieldNameTranslator, new SetupRequirementsMonitorFactory(),
                                          new CloudPlatformClientFactory(), new ResourceCacheFactory(), CriticalExceptionHandler.Instance, new RebuildStatusReporter());
    }

    #endregion
  }
}
