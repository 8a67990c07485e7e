using System;
using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AdminService;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.Configuration;
using Sitecore.ContentSearch.Maintenance;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Databases;

namespace Aldevel.AbstractLayer.Communication.CES
{
  /// <summary>
  /// Represents a CES administration module factory
  /// </summary>
  public interface IAdminModuleFactory
  {
    /// <summary>
    /// Initializes the specified admin module factory.
    /// </summary>
    /// <param name="p_Configuration">The configuration.</param>
    /// <param name="p_IndexDatabases">The index databases.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
    /// <param name="p_PropertyStore">The property store.</param>
    /// <param name="p_AldevelFieldMap">The aldevel field map.</param>
    [Obsolete("Use \"Initialize(AldevelIndexConfiguration, IEnumerable{IDatabaseWrapper}, IFieldNameTranslator, IFieldFetcherFactory, IIndexDatabaseProperties, IAldevelFieldMap)\" instead.")]
    void Initialize(AldevelIndexConfiguration p_Configuration, IEnumerable<IDatabaseWrapper> p_IndexDatabases, IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory, IIndexPropertyStore p_PropertyStore, IAldevelFieldMap p_AldevelFieldMap);

    /// <summary>
    /// Initializes the specified admin module factory.
    /// </summary>
    /// <param name="p_Configuration">The configuration.</param>
    /// <param name="p_IndexDatabases">The index databases.</param>
    /// <param name="p_FieldNameTranslator">The field name translator.</param>
    /// <param name="p_FieldFetcherFactory">The field fetcher factory.</param>
    /// <param name="p_IndexDatabaseProperties">The index database properties.</param>
    /// <param name="p_AldevelFieldMap">The aldevel field map.</param>
    void Initialize(AldevelIndexConfiguration p_Configuration, IEnumerable<IDatabaseWrapper> p_IndexDatabases, IFieldNameTranslator p_FieldNameTranslator, IFieldFetcherFactory p_FieldFetcherFactory, IIndexDatabaseProperties p_IndexDatabaseProperties, IAldevelFieldMap p_AldevelFieldMap);

    /// <summary>
    /// Creates the admin module.
    /// </summary>
    /// <param name="p_QueueName">Name of the queue.</param>
    /// <param name="p_AdminServiceClient">The admin client.</param>
    /// <param name="p_EncryptionKeys">The encryption keys.</param>
    /// <returns>IAdminModule to use given the settings.</returns>
    IAdminModule CreateAdminModule(string p_QueueName, IAdminServiceClient p_AdminServiceClient, IEncryptionKeys p_EncryptionKeys);
  }
}
