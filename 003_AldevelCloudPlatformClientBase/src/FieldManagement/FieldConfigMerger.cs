using System.Reflection;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.CloudPlatformClientBase.FieldManagement
{
  /// <summary>
  /// Merges a field definition from the site with the index's definition, keeping the more capable
  /// setting of each flag.
  /// </summary>
  public class FieldConfigMerger : IFieldConfigMerger
  {
    /// <summary>
    /// Logger instance
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Implementation of non-destructive merge algorithm. Merges p_IndexField into p_Field without
    /// overwriting existing values that would result in information loss.
    /// </summary>
    /// <param name="p_SitecoreField">Field that will retain its values after merge where possible.</param>
    /// <param name="p_IndexField">Field from which information will be merged into p_Field, without overwriting values that would result in information loss.</param>
    /// <returns>New instance of field containing information from both p_SitecoreField and p_IndexField. Values from p_SitecoreField are preferred over p_IndexField.</returns>
    public CloudFieldConfig NonDestructiveMerge(CloudFieldConfig p_SitecoreField, CloudFieldConfig p_IndexField)
    {
      Precondition.NotNull(p_SitecoreField, () => p_SitecoreField);
      // Identity and cache settings come only from the site field; flags are merged with OR,
      // except the Include ones, which use AND and so turn on only if both sides have them.
      Precondition.NotNull(p_IndexField   , () =>    p_IndexField);
      
      CloudFieldConfig fieldMergeResult = new CloudFieldConfig
      {
        Name                         =    p_SitecoreField.Name,
        Description                  =    p_SitecoreField.Description,
        Type                         =    p_SitecoreField.Type,
        UseCacheForComputedFacet     =    p_SitecoreField.UseCacheForComputedFacet,
        UseCacheForNestedQuery       =    p_SitecoreField.UseCacheForNestedQuery,
        UseCacheForNumericQuery      =    p_SitecoreField.UseCacheForNumericQuery,
        UseCacheForSort              =    p_SitecoreField.UseCacheForSort,
        Facet                        =    GetIsFacet(p_SitecoreField, p_IndexField),
        MultiValueFacet              =    GetIsMultiValueFacet(p_SitecoreField, p_IndexField),
        MultiValueFacetTokenizers    =    GetMultiValueFacetTokenizers(p_SitecoreField, p_IndexField),
        MergeWithLexicon             =    p_SitecoreField.MergeWithLexicon || p_IndexField.MergeWithLexicon,
        IncludeInQuery               =    p_SitecoreField.IncludeInQuery && p_IndexField.IncludeInQuery,
        IncludeInResults             =    p_SitecoreField.IncludeInResults && p_IndexField.IncludeInResults,
        Ranking                      =    p_SitecoreField.Ranking || p_IndexField.Ranking,
        Stemming                     =    p_SitecoreField.Stemming || p_IndexField.Stemming,
        Sort                         =    p_SitecoreField.Sort || p_IndexField.Sort
      };

      s_Logger.Debug(string.Format("Sitecore field definition: {0}", p_SitecoreField));
      s_Logger.Debug(string.Format("Index field definition: {0}", p_IndexField));
      s_Logger.Debug(string.Format("Non destructive merged field definition: {0}", fieldMergeResult));

      return fieldMergeResult;
    }

    /// <summary>
    /// Facet and MultiValueFacet are kept mutually exclusive; for example, site Facet=true and
    /// index MultiValueFacet=true gives Facet=false, MultiValueFacet=true.
    /// </summary>
    private bool GetIsFacet(CloudFieldConfig p_SitecoreField, CloudFieldConfig p_IndexField)
    {
      // Only want to true if the field is not a multi value facet
      return !GetIsMultiValueFacet(p_SitecoreField, p_IndexField) && (p_SitecoreField.Facet || p_IndexField.Facet);
    }

    private bool GetIsMultiValueFacet(CloudFieldConfig p_SitecoreField, CloudFieldConfig p_IndexField)
    {
      return p_SitecoreField.MultiValueFacet || p_IndexField.MultiValueFacet;
    }

    /// <summary>
    /// The site value wins unless it is null or empty, in which case the index value is used even
    /// if it is empty too.
    /// </summary>
    private string GetMultiValueFacetTokenizers(CloudFieldConfig p_SitecoreField, CloudFieldConfig p_IndexField)
    {
      // If there is a loss of information in this case, no big deal, as this is not a boolean and is not required, just an optimisation
      return string.IsNullOrEmpty(p_SitecoreField.MultiValueFacetTokenizers) ? p_IndexField.MultiValueFacetTokenizers : p_SitecoreField.MultiValueFacetTokenizers;
    }
  }
}
