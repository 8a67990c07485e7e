/*
 * Declares the steps that fill the AldevelIndexableItem exposed by Document: item, computed and
 * single fields, binary data, unique URI, links, analytics, metadata, permissions, special fields
 * and workflow state, plus reading a permanent id.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Documents
{
  /// <summary>
  /// Builds the document of one indexable, part by part.
  /// </summary>
  public interface IDocumentBuilder
  {
    AldevelIndexableItem Document { get; }
    void AddItemFields();
    void AddComputedFields();
    void AddField(IIndexableDataField p_Field);
    void AddBinaryData();
    void AddAldevelUniqueUri();
    void AddLinks();
    void AddAnalyticsFields();
    void AddMetadata();
    string GetPermanentId();
    void AddPermissions();
    void AddSpecialFields();
    void AddWorkFlowState();
  }
}
