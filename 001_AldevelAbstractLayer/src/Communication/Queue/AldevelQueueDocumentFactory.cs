using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.Communication.Queue.MessageDefinition;
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.AbstractLayer.Security;
using Aldevel.AbstractLayer.Security.AldevelSecurityModel;
using Aldevel.AdminService;
using Aldevel.AdminService.AdminService;
using Aldevel.Connectors.Utilities.Compression;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Class for creating documents to push to the queue.
  /// </summary>
  public class AldevelQueueDocumentFactory : IAldevelQueueDocumentFactory
  {
    #region Fields

    /// <summary>
    /// Logger named after the declaring type, so each class logs under its own name without
    /// repeating it as a string.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private const string DocumentTypesSetName = "Sitecore Search Provider Document Types Set";
    private const string MasterDatabaseName = "master";

    private readonly IPermissionsProvider m_PermissionsProvider;
    private readonly ISecurityModelMapper<SerializablePermissions> m_SecuritiesMapper;
    private readonly IAldevelIndexableItemHelper m_AldevelIndexableItemHelper;
    private readonly ISitecoreFactory m_SitecoreFactory;
    private readonly IAdminServiceClient m_AdminServiceClient;
    private readonly ICompressedStreamHandler m_CompressedStreamHandler;
    private readonly int m_QueueCompressionThresholdInBytes;
    private DocumentTypesSetsConfig m_DocumentTypesSet;
    private bool m_IsDocumentTypesSetFetched;

    #endregion Fields

    #region Constructors

    public AldevelQueueDocumentFactory(IPermissionsProvider p_PermissionsProvider,
                                     ISecurityModelMapper<SerializablePermissions> p_SecuritiesMapper,
                                     IAldevelIndexableItemHelper p_AldevelIndexableItemHelper,
                                     ISitecoreFactory p_SitecoreFactory,
                                     IAdminServiceClient p_AdminServiceClient,
                                     ICompressedStreamHandler p_CompressedStreamHandler,
                                     int p_QueueCompressionThresholdInBytes)
    {
      s_Logger.TraceEntering("AldevelQueueDocumentFactory");

      Precondition.NotNull(p_PermissionsProvider, () => p_PermissionsProvider);
      Precondition.NotNull(p_SecuritiesMapper, () => p_SecuritiesMapper);
      Precondition.NotNull(p_AldevelIndexableItemHelper, () => p_AldevelIndexableItemHelper);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_AdminServiceClient, () => p_AdminServiceClient);
      Precondition.NotNull(p_CompressedStreamHandler, () => p_CompressedStreamHandler);
      // Zero is rejected as well, so the threshold is always at least one byte.
      Precondition.IsTrue(p_QueueCompressionThresholdInBytes > 0, "The queue compression threshold must be non-negative.");

      m_PermissionsProvider = p_PermissionsProvider;
      m_SecuritiesMapper = p_SecuritiesMapper;
      m_AldevelIndexableItemHelper = p_AldevelIndexableItemHelper;
      m_SitecoreFactory = p_SitecoreFactory;
      m_AdminServiceClient = p_AdminServiceClient;
      m_CompressedStreamHandler = p_CompressedStreamHandler;
      m_QueueCompressionThresholdInBytes = p_QueueCompressionThresholdInBytes;

      s_Logger.TraceExiting("AldevelQueueDocumentFactory");
    }

    #endregion Constructors

    #region Methods

    public void ClearIdentityExistenceCache()
    {
      m_PermissionsProvider.ClearIdentityExistenceCache();
    }

    /// <summary>
    /// Creates the document to add to the push queue.
    /// </summary>
    /// <param name="p_Item"> The item containing the information. </param>
    /// <param name="p_SchemaVersion"> The version that will be used to create the document. The
    ///                                available version are defined in the
    ///                                MessageDefinition.MessageSchemaVersion interface. </param>
    /// <returns> The new document to add to the queue. </returns>
    public AldevelQueueMessage CreateDocument(AldevelIndexableItem p_Item, int p_SchemaVersion, string p_DatabaseName)
    {
      s_Logger.TraceEntering("CreateDocument");
      Precondition.NotNull(p_Item, () => p_Item);

      // The set is fetched at most once per factory instance; the flag stops a missing set (null
      // result) from causing a fresh admin service call on every item.
      if (m_DocumentTypesSet == null && !m_IsDocumentTypesSetFetched)
      {
        // Get the list of the document types sets and select the first one that match the one we currently use.
        var documentTypesSets = m_AdminServiceClient.GetDocumentTypesSets();

        // Only a set with exactly this name is used; if none matches, m_DocumentTypesSet stays
        // null and no binary data is ever attached.
        m_DocumentTypesSet = documentTypesSets.FirstOrDefault(documentTypesSet => documentTypesSet.Name == DocumentTypesSetName);

        m_IsDocumentTypesSetFetched = true;

        s_Logger.Debug("The document types set '{0}' has been loaded.", DocumentTypesSetName);
      }

      var documentToPush = new AldevelQueueMessage { SchemaVersion = p_SchemaVersion };

      // The item, not related with the security
      FillIndexableDocument(p_Item, documentToPush, p_DatabaseName);

      // The part of the item related with the security
      FillPermissions(p_Item, documentToPush);

      s_Logger.TraceExiting("CreateDocument");

      return documentToPush;
    }

    /// <summary>
    /// Fill the indexable document part.
    /// </summary>
    /// <param name="p_Source"> The item containing all the information. </param>
    /// <param name="p_Target"> The default document to push to the queue. </param>
    /// <param name="p_DatabaseName"> The name of the database. </param>
    private void FillIndexableDocument(AldevelIndexableItem p_Source, AldevelQueueMessage p_Target, string p_DatabaseName)
    {
      s_Logger.TraceEntering("FillIndexableDocument");
      Precondition.NotNull(p_Source, () => p_Source);
      Precondition.NotNull(p_Target, () => p_Target);

      p_Target.Action = p_Source.IsDeletedItem ? DocumentAction.Delete : DocumentAction.Add;

      // Add a few properties always needed even if not part of the Document Types Set
      p_Source.SetMetadata("aldevel_connector_BinaryDataMimeType", p_Source.BinaryDataMimeType);
      p_Source.SetMetadata("aldevel_connector_ClickableUri", p_Source.ClickableUri);
      p_Source.SetMetadata("aldevel_connector_path", p_Source.Path);
      p_Source.SetMetadata("aldevel_connector_PrintablePath", p_Source.PrintablePath);
      p_Source.SetMetadata("aldevel_connector_Title", p_Source.Title);
      p_Source.SetMetadata("aldevel_connector_FileType", p_Source.ContentType);

      // Must run before the metadata copy below, because it adds the HasBinaryData flag to the
      // source metadata.
      FillBinaryData(p_Source, p_Target);

      if (p_Source.Metadata != null)
      {
        // Every value is turned into text with ToString, so a null metadata value throws here.
        p_Target.Metadata = (from pair in p_Source.Metadata
                             select new StringKeyValuePair { Key = pair.Key, Value = pair.Value.ToString() }).ToList();
      }

      p_Target.FileName = p_Source.FileName;
      p_Target.ModifiedDate = p_Source.ModifiedDate;
      // Both the local and the UTC form are sent; ToUniversalTime treats an Unspecified kind as
      // local time.
      p_Target.ModifiedDateUTC = p_Source.ModifiedDate.ToUniversalTime();

      string uri;
      if (!string.IsNullOrEmpty(p_Source.Uri))
      {
        uri = p_Source.Uri;
      }
      else
      {
        // With no database name given, the id is resolved against the master database.
        IDatabaseWrapper database = string.IsNullOrEmpty(p_DatabaseName) ? m_SitecoreFactory.GetDatabase(MasterDatabaseName) : m_SitecoreFactory.GetDatabase(p_DatabaseName);
        // A deleted item with no UniqueId falls back to Id, so deletions can still be addressed.
        var itemId = new AldevelId((p_Source.IsDeletedItem && p_Source.UniqueId == null) ? p_Source.Id : p_Source.UniqueId, database);

        uri = itemId.ToUri().ToString();

      }

      p_Target.Id = uri;

      s_Logger.TraceExiting("FillIndexableDocument");
    }

    private void FillBinaryData(AldevelIndexableItem p_Source, AldevelQueueMessage p_Target)
    {
      s_Logger.TraceEntering("FillBinaryData");
      var hasBinaryData = false;

      // Download takes precedence over inline bytes; when neither applies, HasBinaryData is false
      // and nothing is attached.
      if (p_Source.MustDownloadBinaryData)
      {
        AddBinaryDataProperties(p_Source, p_Target, AddDownloadBinaryDataProperties);
        hasBinaryData = true;
      }
      else if (p_Source.BinaryData != null && p_Source.BinaryData.Length != 0)
      {
        AddBinaryDataProperties(p_Source, p_Target, TryCompressMessage);
        hasBinaryData = true;
      }
      p_Source.SetMetadata("aldevel_connector_HasBinaryData", hasBinaryData);
      s_Logger.TraceExiting("FillBinaryData");
    }

    /// <summary>
    /// Fills the permission part.
    /// </summary>
    /// <param name="p_Source"> The item to add in the queue. </param>
    /// <param name="p_Target"> <see cref="AldevelQueueMessage" /> that contains the permissions part
    ///                         set. </param>
    private void FillPermissions(AldevelIndexableItem p_Source, AldevelQueueMessage p_Target)
    {
      s_Logger.TraceEntering("FillPermissions");
      Precondition.NotNull(p_Source, () => p_Source);
      Precondition.NotNull(p_Target, () => p_Target);

      // The owner name is passed together with the explicit permissions to build the security
      // model.
      SecurityModel securityModel = m_PermissionsProvider.GetSecurityModel(p_Source.Permissions, m_AldevelIndexableItemHelper.GetOwnerName(p_Source));

      p_Target.Permissions = m_SecuritiesMapper.MapSecurities(securityModel);

      s_Logger.TraceExiting("FillPermissions");
    }

    private void AddBinaryDataProperties(AldevelIndexableItem p_Source, AldevelQueueMessage p_Target, Action<AldevelIndexableItem, AldevelQueueMessage> p_AddPropertiesMethod)
    {
      // Use the document types only if already fetched, which can be null when there is a problem
      // fetching them.
      if (m_DocumentTypesSet != null)
      {
        //Get the extension of the item
        var extension = "";
        // A FileName holding characters invalid in a path makes GetExtension throw; the name is
        // logged and the exception rethrown.
        try
        {
          extension = Path.GetExtension(p_Source.FileName); 
        }
        catch (Exception e)
        {
          var s = String.Format("An exception occurred while extracting the extension of an item: {0}.", p_Source.FileName);
          s_Logger.Error(s, e);
          throw;
        }
        // Get the DocumentType for the current Item
        DocumentTypeConfig documentType = m_DocumentTypesSet.DocumentTypes.FirstOrDefault(type => type.FileExtensions != null && type.FileExtensions.Contains(extension));

        // Properties are added only when the item has no extension, or its document type does not
        // have the Discard action; extensions with no matching type get no binary data.
        if (string.IsNullOrEmpty(extension) || documentType != null && documentType.Action != DocumentTypeAction.Discard)
        {
          p_AddPropertiesMethod(p_Source, p_Target);
        }
      }
    }

    private void AddDownloadBinaryDataProperties(AldevelIndexableItem p_OriginalItem, AldevelQueueMessage p_Message)
    {
      p_Message.MustDownloadBinaryData = true;
      p_Message.BinaryDataLocation = p_OriginalItem.BinaryDataLocation;
      p_Message.IsCompressed = false;
    }

    private void TryCompressMessage(AldevelIndexableItem p_OriginalItem, AldevelQueueMessage p_Message)
    {
      // Comparison is inclusive: with a threshold of 1024, a 1024-byte payload is compressed and a
      // 1023-byte one is sent as is.
      if (p_OriginalItem.BinaryData.Length >= m_QueueCompressionThresholdInBytes)
      {
        using (var stream = new MemoryStream(p_OriginalItem.BinaryData))
        using (Stream compressedStream = m_CompressedStreamHandler.CompressStream(stream, CompressionMethod.Gzip))
        {
          // The compressed bytes are read out before the streams are disposed at the end of the
          // using block.
          p_Message.BinaryData = compressedStream.ConvertToArray();
        }
        p_Message.IsCompressed = true;
      }
      else
      {
        p_Message.BinaryData = p_OriginalItem.BinaryData;
        p_Message.IsCompressed = false;
      }

      // Cleared so a message carrying inline bytes is never also marked for download.
      p_Message.MustDownloadBinaryData = false;
    }

    #endregion Methods
  }
}
