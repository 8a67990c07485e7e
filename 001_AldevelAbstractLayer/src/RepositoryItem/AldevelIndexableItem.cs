using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Security;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;

namespace Aldevel.AbstractLayer.RepositoryItem
{
  /// <summary>
  /// Indexable item sent to Aldevel. 
  /// </summary>
  [DataContract]
  public class AldevelIndexableItem : IReadOnlyAldevelIndexableItem
  {
    #region Constants

    /// <summary>
    /// These are matched as prefixes, so any "audio/..." or "video/..." type counts; the XML type
    /// must match in full, ignoring case.
    /// </summary>
    private const string AUDIO_MIME_TYPE_PREFIX = "audio";
    private const string VIDEO_MIME_TYPE_PREFIX = "video";
    private const string TEXT_XML_MIME_TYPE = "text/xml";

    /// <summary>
    /// A logger to log
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Constants

    #region Properties

    /// <summary>
    /// Gets or sets the binary data of an item when this item represents a file.
    /// </summary>
    /// <value>The binary data.</value>
    [DataMember]
    public byte[] BinaryData { get; set; }

    /// <summary>
    /// Gets or sets the binary data mime type.
    /// </summary>
    /// <value>The binary data mime type.</value>
    [DataMember]
    public string BinaryDataMimeType { get; set; }

    /// <summary>
    /// Gets or sets the URL to the document's binary content. When indexing, determines the location where to download the document's binary content. Since the document's binary is device dependent, it is not part of the repository.
    /// </summary>
    /// <value>The binary data path.</value>
    [DataMember]
    public string BinaryDataPath { get; set; }

    /// <summary>
    /// Gets or sets where the indexer downloads the document's binary content from.
    /// </summary>
    [DataMember]
    public Communication.Queue.MessageDefinition.BinaryDataLocation BinaryDataLocation { get; set; }

    /// <summary>
    /// Gets or sets the URL used to open the item in a new browser window.
    /// </summary>
    /// <value>The URL used to open the item in a new browser window.</value>
    [DataMember]
    public string ClickableUri { get; set; }

    /// <summary>
    /// Gets or sets the type of the of the Aldevel indexable item.
    /// </summary>
    /// <value>The type of the Aldevel indexable item.</value>
    [DataMember]
    public string ContentType { get; set; }

    /// <summary>
    /// Gets or sets the name of the file represented by item, this value is used to guess the file type.
    /// </summary>
    /// <value>The name of the file.</value>
    [DataMember]
    public string FileName { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [has sub items].
    /// </summary>
    /// <value><c>true</c> if [has sub items]; otherwise, <c>false</c>.</value>
    [DataMember]
    public bool HasSubItems { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier of an item in Aldevel's repository.
    /// </summary>
    /// <value>The unique identifier.</value>
    [DataMember]
    public string Id { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether this item has been deleted in the backing repository.
    /// </summary>
    /// <value><c>true</c> if this item has been deleted in the backing repository; otherwise, <c>false</c>.</value>
    [DataMember]
    public bool IsDeletedItem { get; set; }

    /// <summary>
    /// Gets a value indicating whether [is audio].
    /// </summary>
    /// <value><c>true</c> if [is audio]; otherwise, <c>false</c>.</value>
    public bool IsAudio => !string.IsNullOrEmpty(BinaryDataMimeType) && BinaryDataMimeType.StartsWithIgnoreCase(AUDIO_MIME_TYPE_PREFIX);

    /// <summary>
    /// Gets a value indicating whether this instance is image.
    /// </summary>
    /// <value><c>true</c> if this instance is image; otherwise, <c>false</c>.</value>
    public bool IsImage => ValidateMetadata(MetadataNames.s_TemplateID, "F1828A2C-7E5D-4BBD-98CA-320474871548");

    /// <summary>
    /// Gets a value indicating whether [is RSS feed].
    /// </summary>
    /// <value><c>true</c> if [is RSS feed]; otherwise, <c>false</c>.</value>
    public bool IsRssFeed => ValidateMetadata(MetadataNames.s_LayoutID, "A57C19C28EE34DECAA390B8D522D59EB");

    /// <summary>
    /// Gets a value indicating whether [is video].
    /// </summary>
    /// <value><c>true</c> if [is video]; otherwise, <c>false</c>.</value>
    public bool IsVideo => !string.IsNullOrEmpty(BinaryDataMimeType) && BinaryDataMimeType.StartsWithIgnoreCase(VIDEO_MIME_TYPE_PREFIX);

    /// <summary>
    /// Gets a value indicating whether [is XML].
    /// </summary>
    /// <value><c>true</c> if [is XML]; otherwise, <c>false</c>.</value>
    public bool IsXml => !string.IsNullOrEmpty(BinaryDataMimeType) && BinaryDataMimeType.EqualsIgnoreCase(TEXT_XML_MIME_TYPE);

    /// <summary>
    /// Gets or sets the metadata.
    /// </summary>
    /// <value>The metadata.</value>
    [DataMember]
    public Dictionary<string, object> Metadata { get; set; }

    /// <summary>
    /// Gets or sets the modified date.
    /// </summary>
    /// <value>The modified date.</value>
    [DataMember]
    public DateTime ModifiedDate { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether [must download binary data].
    /// </summary>
    /// <value><c>true</c> if [must download binary data]; otherwise, <c>false</c>.</value>
    [DataMember]
    public bool MustDownloadBinaryData { get; set; }

    /// <summary>
    /// Gets the parent of this item. Won't be serialized.
    /// </summary>
    /// <value>The parent of this item.</value>
    public AldevelIndexableItem Parent { get; set; }

    /// <summary>
    /// Gets or sets the parent id. Save this so that we are able to delete orphaned documents.
    /// </summary>
    /// <value>The parent id.</value>
    [DataMember]
    public string ParentId { get; set; }

    /// <summary>
    /// Gets or sets the item's path.
    /// </summary>
    /// <value>The path of the item in AldevelIndexableItem form. Not to be displayed.</value>
    [DataMember]
    public string Path { get; set; }

    /// <summary>
    /// Gets or sets the complete list of permissions for this item.
    /// </summary>
    /// <value>The permissions.</value>
    [DataMember]
    public AccessRulesHierarchy Permissions { get; set; }

    /// <summary>
    /// Gets or sets the path of the item to show to the end user (breadcrumb item).
    /// </summary>
    /// <value>The printable path.</value>
    [DataMember]
    public string PrintablePath { get; set; }

    /// <summary>
    /// Gets or sets the title.
    /// </summary>
    /// <value>The title.</value>
    [DataMember]
    public string Title { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier.
    /// </summary>
    /// <value>The unique identifier.</value>
    [DataMember]
    public string UniqueId { get; set; }

    /// <summary>
    /// Gets or sets the URI of an item. It is used to uniquely identify and display an item in Aldevel.
    /// </summary>
    /// <value>The unique URI.</value>
    [DataMember]
    public string Uri { get; set; }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="AldevelIndexableItem"/> class.
    /// </summary>
    public AldevelIndexableItem()
    {
      // The metadata dictionary and the permissions are created here so that callers can add to
      // them without null checks.
      ContentType = "sitecoreitem";
      IsDeletedItem = false;
      Metadata = new Dictionary<string, object>();
      Permissions = new AccessRulesHierarchy();
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Sets the metadata.
    /// </summary>
    /// <param name="p_Key">The key.</param>
    /// <param name="p_Value">The value.</param>
    public void SetMetadata(string p_Key, object p_Value)
    {
      s_Logger.TraceEntering(nameof(SetMetadata));
      var doSetIt = false;
      if (p_Value != null)
      {
        // DateTime.MinValue is treated as an unset date and is not stored.
        if (p_Value is DateTime)
        {
          if ((DateTime)p_Value != DateTime.MinValue)
          {
            doSetIt = true;
          }
        }
        else if (p_Value.GetType().IsValueType)
        {
          doSetIt = true;
        }
        else if (p_Value is string)
        {
          // Null, empty and whitespace-only strings are skipped, so an existing value under the
          // key is not overwritten by blank text.
          if (!string.IsNullOrWhiteSpace((string)p_Value))
          {
            doSetIt = true;
          }
        }
        else
        {
          doSetIt = true;
        }
      }
      // Values that are skipped leave any earlier value for the key in place; accepted values
      // overwrite it.
      if (doSetIt)
      {
        Metadata[p_Key] = p_Value;
      }
      s_Logger.TraceExiting(nameof(SetMetadata));
    }
    #endregion Public methods

    #region Private methods

    /// <summary>
    /// Validates if the given metadata is the same as the expected value. Used for images and rss feeds
    /// </summary>
    /// <param name="p_Metadata">The metadata.</param>
    /// <param name="p_Value">The value.</param>
    /// <returns></returns>
    private bool ValidateMetadata(string p_Metadata, string p_Value)
    {
      // The stored value is compared through ToString, ignoring case, so a stored ID object
      // matches only if its text form matches the expected string exactly, braces included.
      return Metadata != null && Metadata.ContainsKey(p_Metadata) && Metadata[p_Metadata] != null && Metadata[p_Metadata].ToString().EqualsIgnoreCase(p_Value);
    }

    #endregion Private methods
  }
}
