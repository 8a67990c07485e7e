using System.Diagnostics.CodeAnalysis;

namespace Aldevel.Framework.Fields.Config
{
  /// <summary>
  /// Describes how one content field maps to a search index field, pairing SitecoreFieldName with
  /// AldevelFieldName plus the indexing, query and cache options.
  /// </summary>
  public class FieldConfig
  {
    public string AldevelFieldName { get; set; }
    public string DateFormat { get; set; }
    public string DefaultValue { get; set; }
    public string Description { get; set; }
    public FieldType FieldType { get; set; }
    public bool IncludeForFieldQueries { get; set; }
    public bool IncludeForFreeTextSearch { get; set; }
    public bool IncludeInResults { get; set; }
    public bool IsSourceSpecific { get; set; }
    public bool IsFacet { get; set; }
    public bool IsMultiValue { get; set; }
    public bool IsSortable { get; set; }
    public string SitecoreFieldName { get; set; }
    /// <summary>
    /// Nullable, unlike the other flags, so an unset value can be told apart from an explicit
    /// false.
    /// </summary>
    public bool? UseForRanking { get; set; }
    public bool UseStemming { get; set; }
    public bool UseCacheForComputedFacet { get; set; }
    public bool UseCacheForNestedQuery { get; set; }
    public bool UseCacheForNumericQuery { get; set; }
    public bool UseCacheForSort { get; set; }
    public bool IsAldevelSystemField { get; set; }
  }
}
