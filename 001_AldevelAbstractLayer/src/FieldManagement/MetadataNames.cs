using System.Collections.Generic;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.FieldManagement
{
  /// <summary>
  /// Metadata field names considered to be built-in (or generic) Sitecore fields. Also exposes list of all metadata names.
  /// </summary>
  public static class MetadataNames
  {
    #region Static C-tor / Fields
    /// <summary>
    /// Keys are compared with the default ordinal, case-sensitive string comparer, so "id" or "Uri"
    /// is not found even though "ID" and "URI" are. This field is declared before the
    /// FieldInformation fields, but it is only filled in the static constructor. Static field
    /// initializers always run, in order, before the static constructor body, so every s_ field is
    /// already assigned when it is added below.
    /// </summary>
    private static readonly IDictionary<string, FieldInformation> s_FieldInformations = new Dictionary<string, FieldInformation>();

    /// <summary>
    /// Unique items are expected to have different paths - this is the path value.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Path = new FieldInformation("Path", FieldType.AnalyzedString);

    /// <summary>
    /// Contains the item's ID, converted to string, without braces and dashes.
    /// </summary>
    public static readonly FieldInformation s_ID = new FieldInformation("ID", FieldType.AnalyzedString);

    /// <summary>
    /// Contains the item's ID, without dashes, but with braces.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_LongID = new FieldInformation("LongID", FieldType.AnalyzedString);

    /// <summary>
    /// The name of the item, independent of the path.
    /// </summary>
    public static readonly FieldInformation s_Name = new FieldInformation("Name", FieldType.AnalyzedString);

    /// <summary>
    /// The culture of the item.
    /// </summary>
    public static readonly FieldInformation s_Culture = new FieldInformation("Culture", FieldType.AnalyzedString);

    /// <summary>
    /// The displayname of the item if present, otherwise it returns the name of the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_DisplayName = new FieldInformation("DisplayName", FieldType.AnalyzedString);

    /// <summary>
    /// The path of the item <see cref="Aldevel.Framework.Fields.Config.FieldType.AnalyzedString">Analyzed string</see>.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_FullPath = new FieldInformation("FullPath", FieldType.AnalyzedString);

    /// <summary>
    /// Absolute path is the Path of the item, but without the site component.
    /// </summary>
    public static readonly FieldInformation s_AbsolutePath = new FieldInformation("AbsolutePath", FieldType.AnalyzedString);

    /// <summary>
    /// Content path.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_ContentPath = new FieldInformation("ContentPath", FieldType.AnalyzedString);

    /// <summary>
    /// The path relative to the media library for media items. If current item is not a media item, returns an empty result.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_MediaPath = new FieldInformation("MediaPath", FieldType.AnalyzedString);

    /// <summary>
    /// Returns the full path to the file of a media item. If current item is not a media item, returns an empty result.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_FilePath = new FieldInformation("FilePath", FieldType.AnalyzedString);

    /// <summary>
    /// File extension to help identify the type of file (docx, pdf, etc).
    /// </summary>
    public static readonly FieldInformation s_Extension = new FieldInformation("Extension", FieldType.AnalyzedString);

    /// <summary>
    /// The "empty" field.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Empty = new FieldInformation("Empty", FieldType.AnalyzedString);

    /// <summary>
    /// The version of the item. Not to be confused with <b>s_Revision</b>.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Version = new FieldInformation("Version", FieldType.AnalyzedString);

    /// <summary>
    /// Item Uri, should be a sitecore url that refers to the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Uri = new FieldInformation("URI", FieldType.AnalyzedString);

    /// <summary>
    /// DefaultUri, should be a sitecore url that points to the preferred presentation of the item.
    /// </summary>
    public static readonly FieldInformation s_DefaultUri = new FieldInformation("DefaultUri", FieldType.AnalyzedString);

    /// <summary>
    /// LinkProvider.GetItemUrl orphaned url property.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_UrlString = new FieldInformation("UrlString", FieldType.AnalyzedString);

    /// <summary>
    /// Hidden field computed attribute.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Hidden = new FieldInformation("Hidden", FieldType.AnalyzedString);

    /// <summary>
    /// Gets all custom layouts assigned to and item using the Layout field, display names.
    /// </summary>
    public static readonly FieldInformation s_LayoutDisplayName = new FieldInformation("LayoutDisplayName", FieldType.AnalyzedString);

    /// <summary>
    /// Gets the value of the custom layout as stored in the Layout field using the layout ids.
    /// </summary>
    public static readonly FieldInformation s_LayoutID = new FieldInformation("LayoutId", FieldType.AnalyzedString);

    /// <summary>
    /// Gets all custom layouts assigned to and item using the Layout field, using the layout path.
    /// </summary>
    public static readonly FieldInformation s_LayoutFilePath = new FieldInformation("LayoutFilePath", FieldType.AnalyzedString);

    /// <summary>
    /// Gets all custom layouts assigned to and item using the Layout field, using the layout name.
    /// </summary>
    public static readonly FieldInformation s_LayoutName = new FieldInformation("LayoutName", FieldType.AnalyzedString);

    /// <summary>
    /// Used to determine the size of the item. It is based on its size and number of elements that represent it.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Size = new FieldInformation("Size", FieldType.Integer);

    /// <summary>
    /// Version's creation date.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Created = new FieldInformation("Created", FieldType.IntegerForSorting);

    /// <summary>
    /// Version's Modification date.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Modified = new FieldInformation("Modified", FieldType.IntegerForSorting);

    /// <summary>
    /// Version's update date.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Updated = new FieldInformation("Updated", FieldType.IntegerForSorting);
    
    /// <summary>
    /// Revision is a guid assigned to versions with different content.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Revision = new FieldInformation("Revision", FieldType.AnalyzedString);

    /// <summary>
    /// UpdatedBy is the latest user who modified the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_UpdatedBy = new FieldInformation("UpdatedBy", FieldType.AnalyzedString);

    /// <summary>
    /// CreatedBy is the user who created the item. It can change after publishing.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_CreatedBy = new FieldInformation("CreatedBy", FieldType.AnalyzedString);

    /// <summary>
    /// Workflow state of this version.
    /// </summary>
    public static readonly FieldInformation s_WorkflowState = new FieldInformation("WorkflowState", FieldType.AnalyzedString);

    /// <summary>
    /// Parent item's GUID.
    /// </summary>
    public static readonly FieldInformation s_ParentID = new FieldInformation("ParentID", FieldType.AnalyzedString);

    /// <summary>
    /// Content name (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Alt = new FieldInformation("Alt", FieldType.AnalyzedString);

    /// <summary>
    /// Content name (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceDisplayName = new FieldInformation("AppearanceDisplayName", FieldType.AnalyzedString);

    /// <summary>
    /// Vue icon (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceIcon = new FieldInformation("AppearanceIcon", FieldType.AnalyzedString);

    /// <summary>
    /// Content name (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceLongDescription = new FieldInformation("AppearanceLongDescription", FieldType.AnalyzedString);

    /// <summary>
    /// Content name (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceRibbon = new FieldInformation("AppearanceRibbon", FieldType.AnalyzedString);

    /// <summary>
    /// Content name (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceSkin = new FieldInformation("AppearanceSkin", FieldType.AnalyzedString);

    /// <summary>
    /// The value of the __Sortorder field.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceSortorder = new FieldInformation("AppearanceSortorder", FieldType.AnalyzedString);

    /// <summary>
    /// Content name (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceStyle = new FieldInformation("AppearanceStyle", FieldType.AnalyzedString);

    /// <summary>
    /// Thumbnail information (based on first metadata).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_AppearanceThumbnail = new FieldInformation("AppearanceThumbnail", FieldType.AnalyzedString);

    /// <summary>
    /// BoostingValue is the value of the Aldevel Custom Metadata Boosting field, if used, 0 otherwise. It does not take into account field level boosting.
    /// </summary>
    public static readonly FieldInformation s_BoostingValue = new FieldInformation("BoostingValue", FieldType.Double);

    /// <summary>
    /// TemplateID is the ID of the template used by as template for the item. Not to be confused with the field's Template attribute.
    /// </summary>
    public static readonly FieldInformation s_TemplateID = new FieldInformation("TemplateID", FieldType.AnalyzedString);

    /// <summary>
    /// TemplateName is the name of the template used by as template for the item. Not to be confused with the field's Template attribute.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_TemplateName = new FieldInformation("TemplateName", FieldType.AnalyzedString);

    /// <summary>
    /// Name of the database where the template can be found.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_TemplateDatabase = new FieldInformation("TemplateDatabase", FieldType.AnalyzedString);

    /// <summary>
    /// Branch Template is the name of the template id associated with a branch. A branch defines a default hierarchy for an item and can be used to create more than one item "subtree".
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_BranchID = new FieldInformation("BranchId", FieldType.AnalyzedString);

    /// <summary>
    /// Browse only flag of the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_BrowseOnly = new FieldInformation("BrowseOnly", FieldType.AnalyzedString);

    /// <summary>
    /// This is the name of the control or datasource the data uri points to (if any).
    /// </summary>
    public static readonly FieldInformation s_DataSource = new FieldInformation("DataSource", FieldType.AnalyzedString);

    /// <summary>
    /// If item is clone, this is the ID for the original item. Otherwise it is set to the item ID.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsClone = new FieldInformation("IsClone", FieldType.AnalyzedString);

    /// <summary>
    /// Indicates whether the item has clones.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_HasClones = new FieldInformation("HasClones", FieldType.AnalyzedString);

    /// <summary>
    /// Contains Data uri string for the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_DataUri = new FieldInformation("DataUri", FieldType.AnalyzedString);

    /// <summary>
    /// It contains the description of the item. Can be empty as this is a special value of the item considered "standard".
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Description = new FieldInformation("Description", FieldType.AnalyzedString);

    /// <summary>
    /// Will be set to <c>true</c> (lower-case) if the item has layout. False otherwise.
    /// </summary>
    public static readonly FieldInformation s_HasLayout = new FieldInformation("HasLayout", FieldType.AnalyzedString);

    /// <summary>
    /// Custom layout in the style of "About.ascx". Use <b>s_LayoutName</b> for variants.
    /// </summary>
    public static readonly FieldInformation s_LayoutControl = new FieldInformation("LayoutControl", FieldType.AnalyzedString);

    /// <summary>
    /// For media items, will indicate whether the item has no children.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_HasChildren = new FieldInformation("HasChildren", FieldType.AnalyzedString);

    /// <summary>
    /// Contains the title of the item. Can be empty as this is a special value of the item considered "standard". If equal to "empty", it has not been filled in.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Title = new FieldInformation("Title", FieldType.AnalyzedString);

    /// <summary>
    /// Contains the tooltip of the item. Can be empty as this is a special value of the item considered "standard". If equal to "empty", it has not been filled in.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_ToolTip = new FieldInformation("ToolTip", FieldType.AnalyzedString);

    /// <summary>
    /// The text of the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Text = new FieldInformation("Text", FieldType.AnalyzedString);

    /// <summary>
    /// Contains the GUID of the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Key = new FieldInformation("Key", FieldType.AnalyzedString);

    /// <summary>
    /// Is equal to "1" if the item is a file based item (accessible in the code).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_FileBased = new FieldInformation("FileBased", FieldType.AnalyzedString);

    /// <summary>
    /// Will be set to equal to "1" if the item is a clone item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsItemClone = new FieldInformation("IsItemClone", FieldType.AnalyzedString);

    /// <summary>
    /// Next item publish date.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_PublishDate = new FieldInformation("PublishDate", FieldType.IntegerForSorting);

    /// <summary>
    /// Is item invalid. Does not include inaccessible status.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Invalid = new FieldInformation("Invalid", FieldType.AnalyzedString);

    /// <summary>
    /// Is equal to 1 if this version is the master part of a multiple versions sets family.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsMasterPart = new FieldInformation("IsMasterPart", FieldType.AnalyzedString);

    /// <summary>
    /// Indicates if this version is set to not be published.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_NeverPublish = new FieldInformation("NeverPublish", FieldType.AnalyzedString);

    /// <summary>
    /// For clone items, contains the GUID of the original, otherwise contains the item GUID.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_OriginatorID = new FieldInformation("OriginatorId", FieldType.AnalyzedString);

    /// <summary>
    /// Name of the database that contains this version.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_OwnerDatabase = new FieldInformation("OwnerDatabase", FieldType.AnalyzedString);

    /// <summary>
    /// Path to the parent of this version.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_ParentPath = new FieldInformation("ParentPath", FieldType.AnalyzedString);

    /// <summary>
    /// Equal to 1 if the item is marked as read-only and false otherwise. It has no impact on indexing / searching the item. 
    /// Prevents modification of item field values, security or workflow through the Sitecore Desktop.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_ReadOnly = new FieldInformation("ReadOnly", FieldType.AnalyzedString);

    /// <summary>
    /// Next item unpublish date.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_UnpublishDate = new FieldInformation("UnpublishDate", FieldType.IntegerForSorting);

    /// <summary>
    /// Version start date.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_ValidFrom = new FieldInformation("ValidFrom", FieldType.IntegerForSorting);

    /// <summary>
    /// Version end date.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_ValidTo = new FieldInformation("ValidTo", FieldType.IntegerForSorting);

    /// <summary>
    /// Used by versions only. Indicates if version should be displayed to end-user.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_HideVersion = new FieldInformation("HideVersion", FieldType.AnalyzedString);

    /// <summary>
    /// Equal to 1 if item is not the master version of an item (from the master database).
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsContentItem = new FieldInformation("IsContentItem", FieldType.AnalyzedString);

    /// <summary>
    /// Equal to 1 if the item is a virtual item, synthesized by the indexable creation process.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsVirtual = new FieldInformation("IsVirtual", FieldType.AnalyzedString); 

    /// <summary>
    /// Indicates whether the item is an external item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsExternal = new FieldInformation("IsExternal", FieldType.AnalyzedString);

    /// <summary>
    /// Indicates whether the item is a media item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsMediaItem = new FieldInformation("IsMediaItem", FieldType.AnalyzedString);

    /// <summary>
    /// Equal to 1 if item is fully qualified, otherwise a short reference. This is almost always equal to 1 between processes.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_IsFullyQualified = new FieldInformation("IsFullyQualified", FieldType.AnalyzedString);
    
    /// <summary>
    /// Equal to 1 if version is temporary.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Temporary = new FieldInformation("Temporary", FieldType.AnalyzedString);

    /// <summary>
    /// A link tag will be returned (and ignored) if the item is a link item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_Link = new FieldInformation("Link", FieldType.AnalyzedString);

    /// <summary>
    /// Name of the database of the item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_DatabaseName = new FieldInformation("DatabaseName", FieldType.AnalyzedString);

    /// <summary>
    /// Version revision number.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_ForceModified = new FieldInformation("ForceModified", FieldType.AnalyzedString);

    /// <summary>
    /// If item is clone, this is the ID for the clone. Otherwise it is set to the item ID.
    /// </summary>
    public static readonly FieldInformation s_IndexableItemID = new FieldInformation("IndexableItemId", FieldType.AnalyzedString);

    /// <summary>
    /// Guid that represent the version, the item and the other non-content related information to which the item can be matched to in Aldevel.
    /// </summary>
    public static readonly FieldInformation s_IndexableItemUniqueID = new FieldInformation("IndexableItemUniqueId", FieldType.AnalyzedString);

    /// <summary>
    /// Item's language's iso (used by indexing service).
    /// </summary>
    public static readonly FieldInformation s_Language = new FieldInformation("Language", FieldType.AnalyzedString); 

    /// <summary>
    /// Count of available languages for item.
    /// </summary>
    public static readonly FieldInformation s_Languages = new FieldInformation("Languages", FieldType.AnalyzedString);

    /// <summary>
    /// The MIME type of a media item.
    /// </summary>
    [System.Obsolete("This metadata name is no longer used and will be removed in a future release. Consider using SitecoreSpecialFields instead.")]
    public static readonly FieldInformation s_MimeType = new FieldInformation("MimeType", FieldType.AnalyzedString);
    #endregion
        
    /// <summary>
    /// Initializes the static members of the <see cref="MetadataNames"/> class.
    /// </summary>
    static MetadataNames()
    {
      // Add sitecore fields
      s_FieldInformations.Add("AbsolutePath", s_AbsolutePath);
      // The list is kept in alphabetical order by key so that a missing or duplicated name is easy
      // to spot. Dictionary.Add throws on a duplicate key. Inside a static constructor that
      // surfaces as a TypeInitializationException, after which every member of MetadataNames fails
      // for the life of the AppDomain. A new entry must therefore use a key that is not already
      // present.
      s_FieldInformations.Add("Alt", s_Alt);
      s_FieldInformations.Add("AppearanceDisplayName", s_AppearanceDisplayName);
      s_FieldInformations.Add("AppearanceIcon", s_AppearanceIcon);
      s_FieldInformations.Add("AppearanceLongDescription", s_AppearanceLongDescription);
      s_FieldInformations.Add("AppearanceRibbon", s_AppearanceRibbon);
      s_FieldInformations.Add("AppearanceSkin", s_AppearanceSkin);
      s_FieldInformations.Add("AppearanceSortorder", s_AppearanceSortorder);
      s_FieldInformations.Add("AppearanceStyle", s_AppearanceStyle);
      s_FieldInformations.Add("AppearanceThumbnail", s_AppearanceThumbnail);
      // BoostingValue is the only Double entry in the catalogue. Size is the only Integer entry,
      // and the date-like entries use IntegerForSorting, so code that reads the field type from
      // this list will see these as the non-string types.
      s_FieldInformations.Add("BoostingValue", s_BoostingValue);
      // Here and in several other places the key follows the indexed name ("BranchId") rather than
      // the member name (s_BranchID). The key, not the member name, is what Contains matches.
      s_FieldInformations.Add("BranchId", s_BranchID);
      s_FieldInformations.Add("BrowseOnly", s_BrowseOnly);
      s_FieldInformations.Add("ContentPath", s_ContentPath);
      s_FieldInformations.Add("Created", s_Created);
      s_FieldInformations.Add("CreatedBy", s_CreatedBy);
      s_FieldInformations.Add("Culture", s_Culture);
      s_FieldInformations.Add("DatabaseName", s_DatabaseName);
      s_FieldInformations.Add("DataSource", s_DataSource);
      s_FieldInformations.Add("DataUri", s_DataUri);
      s_FieldInformations.Add("DefaultUri", s_DefaultUri);
      s_FieldInformations.Add("Description", s_Description);
      s_FieldInformations.Add("DisplayName", s_DisplayName);
      s_FieldInformations.Add("Empty", s_Empty);
      s_FieldInformations.Add("Extension", s_Extension);
      s_FieldInformations.Add("FileBased", s_FileBased);
      s_FieldInformations.Add("FilePath", s_FilePath);
      s_FieldInformations.Add("ForceModified", s_ForceModified);
      s_FieldInformations.Add("FullPath", s_FullPath);
      s_FieldInformations.Add("HasChildren", s_HasChildren);
      s_FieldInformations.Add("HasClones", s_HasClones);
      s_FieldInformations.Add("HasLayout", s_HasLayout);
      s_FieldInformations.Add("Hidden", s_Hidden);
      s_FieldInformations.Add("HideVersion", s_HideVersion);
      // "ID" and "LongID" are separate keys. A lookup never matches one when given the other, and
      // case must match exactly.
      s_FieldInformations.Add("ID", s_ID);
      s_FieldInformations.Add("IndexableItemId", s_IndexableItemID);
      s_FieldInformations.Add("IndexableItemUniqueId", s_IndexableItemUniqueID);
      s_FieldInformations.Add("Invalid", s_Invalid);
      s_FieldInformations.Add("IsClone", s_IsClone);
      s_FieldInformations.Add("IsContentItem", s_IsContentItem);
      s_FieldInformations.Add("IsExternal", s_IsExternal);
      s_FieldInformations.Add("IsFullyQualified", s_IsFullyQualified);
      s_FieldInformations.Add("IsItemClone", s_IsItemClone);
      s_FieldInformations.Add("IsMasterPart", s_IsMasterPart);
      s_FieldInformations.Add("IsMediaItem", s_IsMediaItem);
      s_FieldInformations.Add("IsVirtual", s_IsVirtual);
      s_FieldInformations.Add("Key", s_Key);
      // "Language" and "Languages" are distinct entries. Both are stored as AnalyzedString, even
      // though the member comment on s_Languages describes a count.
      s_FieldInformations.Add("Language", s_Language);
      s_FieldInformations.Add("Languages", s_Languages);
      s_FieldInformations.Add("LayoutControl", s_LayoutControl);
      s_FieldInformations.Add("LayoutDisplayName", s_LayoutDisplayName);
      s_FieldInformations.Add("LayoutFilePath", s_LayoutFilePath);
      // The key "LayoutId" must stay identical to the name given to s_LayoutID's FieldInformation,
      // or Contains and the enumerated field names will disagree for this field.
      s_FieldInformations.Add("LayoutId", s_LayoutID);
      s_FieldInformations.Add("LayoutName", s_LayoutName);
      s_FieldInformations.Add("Link", s_Link);
      // The obsolete entries are still registered, so Contains keeps returning true for their
      // names and GetFieldsInformation keeps yielding them. Removing one changes both results.
      s_FieldInformations.Add("LongID", s_LongID);
      s_FieldInformations.Add("MediaPath", s_MediaPath);
      s_FieldInformations.Add("MimeType", s_MimeType);
      s_FieldInformations.Add("Modified", s_Modified);
      s_FieldInformations.Add("Name", s_Name);
      s_FieldInformations.Add("NeverPublish", s_NeverPublish);
      s_FieldInformations.Add("OriginatorId", s_OriginatorID);
      s_FieldInformations.Add("OwnerDatabase", s_OwnerDatabase);
      s_FieldInformations.Add("ParentID", s_ParentID);
      s_FieldInformations.Add("ParentPath", s_ParentPath);
      // "Path" is registered alongside "FullPath", "AbsolutePath", "ContentPath", "MediaPath",
      // "FilePath" and "ParentPath". Each is a distinct exact-match key.
      s_FieldInformations.Add("Path", s_Path);
      s_FieldInformations.Add("PublishDate", s_PublishDate);
      s_FieldInformations.Add("ReadOnly", s_ReadOnly);
      s_FieldInformations.Add("Revision", s_Revision);
      s_FieldInformations.Add("Size", s_Size);
      s_FieldInformations.Add("TemplateDatabase", s_TemplateDatabase);
      s_FieldInformations.Add("TemplateID", s_TemplateID);
      s_FieldInformations.Add("TemplateName", s_TemplateName);
      s_FieldInformations.Add("Temporary", s_Temporary);
      s_FieldInformations.Add("Text", s_Text);
      s_FieldInformations.Add("Title", s_Title);
      s_FieldInformations.Add("ToolTip", s_ToolTip);
      s_FieldInformations.Add("UnpublishDate", s_UnpublishDate);
      s_FieldInformations.Add("Updated", s_Updated);
      s_FieldInformations.Add("UpdatedBy", s_UpdatedBy);
      // The key is upper-case "URI", matching the name passed to s_Uri, not the member's casing. A
      // caller asking for "Uri" gets false.
      s_FieldInformations.Add("URI", s_Uri);
      s_FieldInformations.Add("UrlString", s_UrlString);
      s_FieldInformations.Add("ValidFrom", s_ValidFrom);
      s_FieldInformations.Add("ValidTo", s_ValidTo);
      s_FieldInformations.Add("Version", s_Version);
      s_FieldInformations.Add("WorkflowState", s_WorkflowState);
    }
   
    #region Static Methods
    /// <summary>
    /// Determines whether the provided name match a metadata field.
    /// </summary>
    /// <param name="p_FieldName">Name of the field.</param>
    /// <returns>
    ///   <c>true</c> if field name is a metadata field name; otherwise, <c>false</c>.
    /// </returns>
    public static bool Contains(string p_FieldName)
    {
      // A null name is rejected here instead of reaching ContainsKey, which would throw
      // ArgumentNullException for a null key. An empty string passes this check and simply returns
      // false, because no key is empty.
      Precondition.NotNull(p_FieldName, () => () => p_FieldName);

      // The match is exact and case-sensitive, and it is made against the dictionary keys
      // registered in the static constructor, not against the FieldInformation names themselves.
      return s_FieldInformations.ContainsKey(p_FieldName);
    }


    /// <summary>
    /// Get the Metadata list as a read only <see cref="System.Collections.Generic.IEnumerable{T}">Enumerable of FieldInformation</see>.
    /// </summary>
    /// <returns></returns>
    public static IEnumerable<FieldInformation> GetFieldsInformation()
    {
      // This returns the dictionary's live value collection. The values collection rejects
      // modification with NotSupportedException, and the dictionary is only written during static
      // construction, so concurrent enumeration by several threads only reads it. Enumeration
      // order is not guaranteed by Dictionary, so callers should not rely on the order of the
      // yielded fields.
      return s_FieldInformations.Values;
    }
    #endregion
  }
}
