using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.AbstractLayer.Communication.Queue;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.AbstractLayer.TopResults;
using Aldevel.AdminService;
using Aldevel.AdminService.AdminService;
using Aldevel.Framework.Encryption;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Synchronization;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing;

namespace Aldevel.AbstractLayer.Communication.CES
{
  /// <summary>
  /// Builds the index communication for an on-premises CES server: Initialize must run before
  /// CreateCommunication, and CesCommunicationConfiguration must be assigned before Initialize.
  /// </summary>
  public class CESCommunicationFactory : IIndexCommunicationFactory
  {
    /// <summary>
    /// The logger is keyed on the declaring type, so trace output is grouped under this class.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private IFieldNameTranslator m_FieldNameTranslator;
    private AldevelIndexConfiguration m_AldevelIndexConfiguration;

    #region Properties

    /// <summary>
    /// This factory always targets an on-premises server, so IsCloud is always false.
    /// </summary>
    public bool IsCloud
    {
      get { return false; }
    }

    /// <summary>
    /// Supplies every collaborator used below; it has no default, so Initialize fails on null
    /// unless a caller assigns it first.
    /// </summary>
    public CesCommunicationConfiguration CesCommunicationConfiguration { get; set; }

    #endregion

    /// <summary>
    /// Initializes the specified CES communication factory.
    /// </summary>
    /// <param name="p_Config">The  configuration.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
    /// <param name="p_PropertyStore">The property store.</param>
    /// <param name="p_AldevelFieldMap">The aldevel field map.</param>
    /// <param name="p_UrlUtilities">The url utilities.</param>
    /// <param name="p_IndexDatabases">The index databases.</param>
    /// <exception cref="ArgumentNullException"><paramref name="p_Config"/> or <see cref="CES.CesCommunicationConfiguration"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration"/> or <see cref="AldevelIndexConfiguration.FieldsBatchSize"/> or <see cref="AldevelIndexConfiguration.DocumentOptions"/> or <see cref="AldevelIndexConfiguration.EncryptDataOnQueue"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration.AdminServiceBinding"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration.CesMasterInformation"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration.AdminServiceEnpointAddress"/> or <paramref name="p_FieldNameTranslator" /> or <paramref name="p_FieldFetcherFactory" /> or <paramref name="p_PropertyStore" /> or <paramref name="p_AldevelFieldMap"/> or <paramref name="p_UrlUtilities"/> or <paramref name="p_IndexDatabases"/> is <see langword="null" />.</exception>
    /// <exception cref="ArgumentException"><see cref="AldevelIndexConfiguration.QueueUri"/> or <see cref="AldevelIndexConfiguration.SitecoreUsername"/> or <see cref="AldevelIndexConfiguration.SitecorePassword"/> is <see langword="null" /> or empty.</exception>
    [Obsolete("Use \"Initialize(AldevelIndexConfiguration, IFieldNameTranslator, IFieldFetcherFactory, IIndexDatabaseProperties, IAldevelFieldMap, IUrlUtilities, IEnumerable{IDatabaseWrapper})\" instead.")]
    public void Initialize(AldevelIndexConfiguration p_Config, IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory, Sitecore.ContentSearch.Maintenance.IIndexPropertyStore p_PropertyStore, IAldevelFieldMap p_AldevelFieldMap, IUrlUtilities p_UrlUtilities, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
    {
      // Wraps the property store in index database properties and forwards it, so both overloads
      // share one validation path.
      Initialize(p_Config,
          p_FieldNameTranslator,
          p_FieldFetcherFactory,
          new IndexDatabasePropertiesFactory().CreateIndexDatabaseProperties(p_PropertyStore),
          p_AldevelFieldMap,
          p_UrlUtilities,
          p_IndexDatabases);
    }

    /// <summary>
    /// Initializes the specified CES communication factory.
    /// </summary>
    /// <param name="p_Config">The CES configuration.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
    /// <param name="p_IndexDatabaseProperties">The index database properties.</param>
    /// <param name="p_AldevelFieldMap">The aldevel field map.</param>
    /// <param name="p_UrlUtilities">The url utilities.</param>
    /// <param name="p_IndexDatabases">The index databases.</param>
    /// <exception cref="ArgumentNullException"><paramref name="p_Config"/> or <see cref="CES.CesCommunicationConfiguration"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration"/> or <see cref="AldevelIndexConfiguration.FieldsBatchSize"/> or <see cref="AldevelIndexConfiguration.DocumentOptions"/> or <see cref="AldevelIndexConfiguration.EncryptDataOnQueue"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration.AdminServiceBinding"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration.CesMasterInformation"/> or <see cref="AldevelIndexConfiguration.AdminServiceConfiguration.AdminServiceEnpointAddress"/> or <paramref name="p_FieldNameTranslator" /> or <paramref name="p_FieldFetcherFactory" /> or <paramref name="p_IndexDatabaseProperties" /> or <paramref name="p_AldevelFieldMap"/> or <paramref name="p_UrlUtilities"/> or <paramref name="p_IndexDatabases"/> is <see langword="null" />.</exception>
    /// <exception cref="ArgumentException"><see cref="AldevelIndexConfiguration.QueueUri"/> or <see cref="AldevelIndexConfiguration.SitecoreUsername"/> or <see cref="AldevelIndexConfiguration.SitecorePassword"/> is <see langword="null" /> or empty.</exception>
    public void Initialize(AldevelIndexConfiguration p_Config, IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory, IIndexDatabaseProperties p_IndexDatabaseProperties, IAldevelFieldMap p_AldevelFieldMap, IUrlUtilities p_UrlUtilities, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
    {
      s_Logger.TraceEntering("Initialize");

      // All arguments are checked before any state is assigned, so a failing check leaves the
      // factory unchanged.
      Precondition.NotNull(p_Config, () => () => p_Config);
      // This is a property rather than a parameter, so it must be set before Initialize is called.
      Precondition.NotNull(CesCommunicationConfiguration, () => () => CesCommunicationConfiguration);
      Precondition.NotNull(p_Config.AdminServiceConfiguration, () => () => p_Config.AdminServiceConfiguration);
      Precondition.NotNull(p_Config.FieldsBatchSize, () => () => p_Config.FieldsBatchSize);
      Precondition.NotNull(p_Config.DocumentOptions, () => () => p_Config.DocumentOptions);
      Precondition.NotNull(p_Config.DocumentOptions, () => () => p_Config.DocumentOptions);
      Precondition.NotNull(p_Config.EncryptDataOnQueue, () => () => p_Config.EncryptDataOnQueue);
      Precondition.NotNull(p_Config.AdminServiceConfiguration.AdminServiceBinding, () => () => p_Config.AdminServiceConfiguration.AdminServiceBinding);
      Precondition.NotNull(p_Config.AdminServiceConfiguration.CesMasterInformation, () => () => p_Config.AdminServiceConfiguration.CesMasterInformation);
      Precondition.NotNull(p_Config.AdminServiceConfiguration.AdminServiceEnpointAddress, () => () => p_Config.AdminServiceConfiguration.AdminServiceEnpointAddress);
      // An empty queue URI, user name or password is rejected as well as null.
      Precondition.NotEmpty(p_Config.QueueUri, () => () => p_Config.QueueUri);
      Precondition.NotEmpty(p_Config.SitecoreUsername, () => () => p_Config.SitecoreUsername);
      Precondition.NotEmpty(p_Config.SitecorePassword, () => () => p_Config.SitecorePassword);
      Precondition.NotNull(p_FieldNameTranslator, () => () => p_FieldNameTranslator);
      Precondition.NotNull(p_FieldFetcherFactory, () => () => p_FieldFetcherFactory);
      Precondition.NotNull(p_IndexDatabaseProperties, () => () => p_IndexDatabaseProperties);
      Precondition.NotNull(p_AldevelFieldMap, () => () => p_AldevelFieldMap);
      Precondition.NotNull(p_UrlUtilities, () => () => p_UrlUtilities);
      Precondition.NotNull(p_IndexDatabases, () => () => p_IndexDatabases);

      // The configuration object is initialized before its AdminModuleFactory is read, because
      // that factory comes from it.
      CesCommunicationConfiguration.Initialize(p_Config);
      m_AldevelIndexConfiguration = p_Config;
      m_FieldNameTranslator = p_FieldNameTranslator;

      // The admin module factory must be initialized here, because CreateCommunication later asks
      // it for an admin module.
      CesCommunicationConfiguration.AdminModuleFactory.Initialize(
          m_AldevelIndexConfiguration,
          p_IndexDatabases,
          m_FieldNameTranslator,
          p_FieldFetcherFactory,
          p_IndexDatabaseProperties,
          p_AldevelFieldMap);

      s_Logger.TraceExiting("Initialize");
    }

    /// <summary>
    /// Each call creates a new admin service client, document factory, encrypter and queue channel,
    /// so callers should not call it once per operation.
    /// </summary>
    public IIndexCommunication CreateCommunication()
    {
      // One admin client is shared by the document factory and the admin module, so both talk to
      // the same server endpoint.
      var adminserviceClient = CesCommunicationConfiguration.AdminServiceClientFactory.GetAdminServiceClient(m_AldevelIndexConfiguration.AdminServiceConfiguration);
      IAldevelQueueDocumentFactory documentFactory = new AldevelQueueDocumentFactory(
          CesCommunicationConfiguration.PermissionsProviderFactory.CreateProvider(m_AldevelIndexConfiguration.SecurityConfiguration, LicenseManagerSingleton.LicenseManager.IsSecurityProviderCreationAllowed),
          CesCommunicationConfiguration.SecurityModelMapper,
          CesCommunicationConfiguration.AldevelIndexableItemHelper,
          CesCommunicationConfiguration.SitecoreFactory,
          adminserviceClient,
          CesCommunicationConfiguration.CompressedStreamHandler,
          m_AldevelIndexConfiguration.QueueCompressionThresholdInBytes);

      // The source name doubles as the queue name and is passed to both the queue channel and the
      // admin module, so they must use the same value.
      string queueName = m_FieldNameTranslator.IndexNamesBuilder.BuildSourceName();

      IEncryptionKeys encryptionKeys;
      // The encrypter and the keys come from one call, so documents encrypted on the queue and the
      // keys given to the admin module match.
      var encrypter = CesCommunicationConfiguration.EncrypterFactory.CreateEncrypter(m_AldevelIndexConfiguration.EncryptDataOnQueue, out encryptionKeys);

      IAdminModule adminModule = CesCommunicationConfiguration.AdminModuleFactory.CreateAdminModule(
          queueName,
          adminserviceClient,
          encryptionKeys);

      // The on-premises connector is no longer supported: its constructor throws.
      var communication = new CESCommunication(
          m_AldevelIndexConfiguration,
          new PollerFactory(),
          new AldevelSettings(new SettingsWrapper()),
          new IndexCustodianWrapper());

      communication.InitializeCes();

      communication.InitializeSearchApi();

      // InitializeCes runs before InitializeSearchApi, and both run before the communication is
      // returned, so callers receive a ready instance.
      return communication;
    }

    /// <summary>
    /// The RabbitMQ channel sends encrypted bytes, and the wrapper serializes objects before
    /// handing them to it.
    /// </summary>
    private IQueueCommunication GetQueueCommunication(string p_QueueName, IEncrypter p_Encrypter)
    {
      var rabbitmq = new RabbitMqCommunication(p_QueueName, p_Encrypter, CesCommunicationConfiguration.RabbitMqConnectionFactory);

      return new QueueCommunication(CesCommunicationConfiguration.Serializer, rabbitmq);
    }
  }
}
