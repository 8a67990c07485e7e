/*
 * Holds the indexing and search flags of one field, copied from a field configuration: facet,
 * sort, query, results, free-text and stemming switches, plus cache hints.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Fields.Models
{
  /// <summary>
  /// Advanced options for template fields.
  /// </summary>
  internal class TemplateFieldOptionsBaseModel
  {
    internal bool IsFacet { get; set; }
    internal bool IsMultiValueFacet { get; set; }
    internal bool IsSortable { get; set; }
    internal bool IsSourceSpecific { get; set; }
    internal bool IncludeInQuery { get; set; }
    internal bool IncludeInResults { get; set; }
    internal bool IncludeForFreeTextSearch { get; set; }
    internal bool UseCacheForComputedFacet { get; set; }
    internal bool UseCacheForNestedQuery { get; set; }
    internal bool UseCacheForNumericQuery { get; set; }
    internal bool UseCacheForSort { get; set; }
    /// <summary>
    /// Unlike the other flags this one is nullable, so an unset ranking choice stays distinct from
    /// false.
    /// </summary>
    internal bool? UseForRanking { get; set; }
    internal bool UseStemming { get; set; }
  }
}
