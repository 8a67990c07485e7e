/*
 * Wraps a Sitecore content item behind framework interfaces: identity, names, language and version
 * data, and grouped views such as appearance, paths, publishing, security and visualization, each
 * exposed through its own sub-interface. SitecoreItem still hands out the underlying Sitecore
 * Item. Field values are read by name or by ID and written by ID, and BeginEdit, EndEdit and
 * RejectChanges are declared alongside SetFieldValue.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Sitecore.Collections;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Sitecore.Data.Fields;
using Sitecore.Data.Items;
using Sitecore.Globalization;

namespace Aldevel.Framework.Items
{
  public interface IItem
  {
    IItemAppearance Appearance { get; }
    IItemAxes Axes { get; }
    string BranchId { get; }
    IDatabaseWrapper Database { get; }
    string DatabaseName { get; }
    string DisplayName { get; }
    bool Empty { get; }
    bool HasChildren { get; }
    bool HasClones { get; }
    IItemHelp Help { get; }
    ID ID { get; }
    bool IsClone { get; }
    bool IsLatestVersion { get; }
    bool IsItemClone { get; }
    string Key { get; }
    Language Language { get; }
    IEnumerable<Language> Languages { get; }
    bool Modified { get; }
    string Name { get; }
    string OriginatorId { get; }
    IItemSecurity Security { get; }
    IItem Parent { get; }
    string ParentID { get; }
    IItemPath Paths { get; }
    IItemPublishing Publishing { get; }
    IItemRuntimeSettings RuntimeSettings { get; }
    Item SitecoreItem { get; }
    IItemState State { get; }
    string TemplateID { get; }
    ITemplateItem Template { get; }
    string TemplateName { get; }
    IItemUri Uri { get; }
    IVersion Version { get; }
    IVersions Versions { get; }
    IItemVisualization Visualization { get; }
    void BeginEdit();
    void Delete();
    void EndEdit();
    /// <summary>
    /// GetField returns a content-search IIndexableDataField, not a string; GetFieldValue gives the
    /// plain value.
    /// </summary>
    IIndexableDataField GetField( string p_FieldName );

    string GetFieldName( ID p_FieldID );

    IItemField GetItemField( ID p_FieldID );

    IEnumerable<IItemField> GetItemFields();

    string GetFieldValue( string p_FieldName );

    string GetFieldValue( ID p_FieldId );

    IMediaItem GetMediaItem();

    IEnumerable<IItem> GetChildren( ChildListOptions p_Options );

    void RejectChanges();

    void SetFieldValue( ID p_FieldId, string p_Value );

    /// <summary>
    /// ToIndexable yields the bare search indexable, while ToIndexableWrapper also exposes the item
    /// and its built-in fields.
    /// </summary>
    IIndexable ToIndexable();

    IIndexableWrapper ToIndexableWrapper();
  }
}
