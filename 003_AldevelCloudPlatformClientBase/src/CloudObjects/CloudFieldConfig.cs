/*
 * Represents one search index field's configuration as named entries in the property store it
 * inherits from AbstractCloudObject. Each typed property reads or writes one entry under its
 * constant key, with a fallback value used when the entry is absent. Validate then prunes or
 * overwrites entries that do not fit the field's Type, and later steps depend on earlier ones.
 * IsEqualTo and GetDifference compare the same fixed set of properties: one gives a yes/no answer,
 * the other a readable list of the mismatches. Description, System, DateFormat, Mappings, Sources
 * and SitecoreFieldName are left out of both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.Serialization;
using Aldevel.Framework.Utils;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
  
  public class CloudFieldConfig : AbstractCloudObject
  {
    /// <summary>
    /// Keys under which each property is stored in the inherited property store; the Validate
    /// methods pass these same keys to Remove.
    /// </summary>
    public const string FIELD_DATE_FORMAT_PROPERTY_NAME = "dateFormat";
    public const string FIELD_DESCRIPTION_PROPERTY_NAME = "description";
    public const string FIELD_FACET_PROPERTY_NAME = "facet";
    public const string FIELD_INCLUDE_IN_QUERY_PROPERTY_NAME = "includeInQuery";
    public const string FIELD_INCLUDE_IN_RESULTS_PROPERTY_NAME = "includeInResults";
    public const string FIELD_MAPPINGS_PROPERTY_NAME = "mappings";
    public const string FIELD_MERGE_WITH_LEXICON_PROPERTY_NAME = "mergeWithLexicon";
    public const string FIELD_MULTI_VALUE_FACET_PROPERTY_NAME = "multiValueFacet";
    public const string FIELD_MULTI_VALUE_FACET_TOKENIZER_PROPERTY_NAME = "multiValueFacetTokenizers";
    public const string FIELD_NAME_PROPERTY_NAME = "name";
    public const string FIELD_RANKING_PROPERTY_NAME = "ranking";
    public const string FIELD_SORT_PROPERTY_NAME = "sort";
    public const string SOURCES_PROPERTY_NAME = "sources";
    public const string FIELD_STEMMING_PROPERTY_NAME = "stemming";
    public const string SYSTEM_PROPERTY_NAME = "system";
    public const string FIELD_TYPE_PROPERTY_NAME = "type";
    public const string FIELD_USE_CACHE_FOR_COMPUTED_FACET_PROPERTY_NAME = "useCacheForComputedFacet";
    public const string FIELD_USE_CACHE_FOR_NESTED_QUERY_PROPERTY_NAME = "useCacheForNestedQuery";
    public const string FIELD_USE_CACHE_FOR_NUMERIC_QUERY_PROPERTY_NAME = "useCacheForNumericQuery";
    public const string FIELD_USE_CACHE_FOR_SORT_PROPERTY_NAME = "useCacheForSort";

    /// <summary>
    /// When Validate runs, ValidateDateFormat replaces this value for date fields and removes it
    /// for every other type.
    /// </summary>
    public string DateFormat
    {
      get
      {
        return GetProperty(FIELD_DATE_FORMAT_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(FIELD_DATE_FORMAT_PROPERTY_NAME, value);
      }
    }

    public string Description
    {
      get
      {
        return GetProperty(FIELD_DESCRIPTION_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(FIELD_DESCRIPTION_PROPERTY_NAME, value);
      }
    }

    public bool Facet
    {
      get
      {
        return GetProperty(FIELD_FACET_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_FACET_PROPERTY_NAME, value);
      }
    }

    public bool IncludeInQuery
    {
      get
      {
        return GetProperty(FIELD_INCLUDE_IN_QUERY_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_INCLUDE_IN_QUERY_PROPERTY_NAME, value);
      }
    }

    /// <summary>
    /// Unlike the other boolean options, this one reads as true when no entry has been stored.
    /// </summary>
    public bool IncludeInResults
    {
      get
      {
        return GetProperty(FIELD_INCLUDE_IN_RESULTS_PROPERTY_NAME, true);
      }

      set
      {
        SetProperty(FIELD_INCLUDE_IN_RESULTS_PROPERTY_NAME, value);
      }
    }

    /// <summary>
    /// Each read with no stored entry returns a new empty list.
    /// </summary>
    public IEnumerable<FieldMappings> Mappings
    {
      get
      {
        return GetProperty<IEnumerable<FieldMappings>>(FIELD_MAPPINGS_PROPERTY_NAME, new List<FieldMappings>());
      }

      set
      {
        SetProperty(FIELD_MAPPINGS_PROPERTY_NAME, value);
      }
    }

    public bool MergeWithLexicon
    {
      get
      {
        return GetProperty(FIELD_MERGE_WITH_LEXICON_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_MERGE_WITH_LEXICON_PROPERTY_NAME, value);
      }
    }

    public bool MultiValueFacet
    {
      get
      {
        return GetProperty(FIELD_MULTI_VALUE_FACET_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_MULTI_VALUE_FACET_PROPERTY_NAME, value);
      }
    }

    public string MultiValueFacetTokenizers
    {
      get
      {
        return GetProperty(FIELD_MULTI_VALUE_FACET_TOKENIZER_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(FIELD_MULTI_VALUE_FACET_TOKENIZER_PROPERTY_NAME, value);
      }
    }

    public string Name
    {
      get
      {
        return GetProperty(FIELD_NAME_PROPERTY_NAME, "");
      }

      set
      {
        SetProperty(FIELD_NAME_PROPERTY_NAME, value);
      }
    }

    public bool Ranking
    {
      get
      {
        return GetProperty(FIELD_RANKING_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_RANKING_PROPERTY_NAME, value);
      }
    }

    /// <summary>
    /// An ordinary auto-property, not an entry in the property store, so it is not written through
    /// SetProperty and is ignored by ToString, IsEqualTo and GetDifference.
    /// </summary>
    public string SitecoreFieldName { get; set; }

    public bool Sort
    {
      get
      {
        return GetProperty(FIELD_SORT_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_SORT_PROPERTY_NAME, value);
      }
    }

    public IEnumerable<FieldSourceMapping> Sources
    {
      get
      {
        return GetProperty<IEnumerable<FieldSourceMapping>>(SOURCES_PROPERTY_NAME, new List<FieldSourceMapping>());
      }

      set
      {
        SetProperty(SOURCES_PROPERTY_NAME, value);
      }
    }

    public bool Stemming
    {
      get
      {
        return GetProperty(FIELD_STEMMING_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_STEMMING_PROPERTY_NAME, value);
      }
    }

    public bool System
    {
      get
      {
        return GetProperty(SYSTEM_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(SYSTEM_PROPERTY_NAME, value);
      }
    }

    /// <summary>
    /// The stored value is text. The getter parses it and falls back to STRING when the entry is
    /// missing or does not parse. So a config with no type counts as a string field in every
    /// Validate check. The setter stores the enum member's name.
    /// </summary>
    public CloudFieldTypes Type
    {
      get
      {
        return EnumUtilities.ParseOrDefault(GetProperty(FIELD_TYPE_PROPERTY_NAME, ""), CloudFieldTypes.STRING);
      }

      set
      {
        SetProperty(FIELD_TYPE_PROPERTY_NAME, value.ToString());
      }
    }

    public bool UseCacheForComputedFacet
    {
      get
      {
        return GetProperty(FIELD_USE_CACHE_FOR_COMPUTED_FACET_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_USE_CACHE_FOR_COMPUTED_FACET_PROPERTY_NAME, value);
      }
    }

    public bool UseCacheForNestedQuery
    {
      get
      {
        return GetProperty(FIELD_USE_CACHE_FOR_NESTED_QUERY_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_USE_CACHE_FOR_NESTED_QUERY_PROPERTY_NAME, value);
      }
    }

    public bool UseCacheForNumericQuery
    {
      get
      {
        return GetProperty(FIELD_USE_CACHE_FOR_NUMERIC_QUERY_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_USE_CACHE_FOR_NUMERIC_QUERY_PROPERTY_NAME, value);
      }
    }

    public bool UseCacheForSort
    {
      get
      {
        return GetProperty(FIELD_USE_CACHE_FOR_SORT_PROPERTY_NAME, false);
      }

      set
      {
        SetProperty(FIELD_USE_CACHE_FOR_SORT_PROPERTY_NAME, value);
      }
    }


    public CloudFieldConfig()
    { }

    /// <summary>
    /// Uses the given dictionary as the initial set of entries, so every getter reflects whatever
    /// keys it already holds.
    /// </summary>
    public CloudFieldConfig(Dictionary<string, object> p_Dictionary) : base(p_Dictionary)
    { }

    /// <summary>
    /// The order matters. ValidateMultiValueFacet may remove the multi-value flag, and the two
    /// checks after it then read that flag at its false fallback. Example: a LONG field with
    /// multiValueFacet true and some tokenizers loses the flag in step two, and step three then
    /// removes the tokenizers as well. A string field keeping multiValueFacet true has Facet forced
    /// to false in step four.
    /// </summary>
    public void Validate()
    {
      ValidateDateFormat();
      ValidateMultiValueFacet();
      ValidateMultiValueFacetTokenizers();
      ValidateFacet();
      ValidateMergeWithLexicon();
      ValidateSort();
      ValidateRanking();
      ValidateStemming();
      ValidateUseCacheForNumericQuery();
    }

    /// <summary>
    /// Date fields always end up with the fixed pattern below, which overwrites any value already
    /// stored.
    /// </summary>
    public void ValidateDateFormat()
    {
      if (IsDateType())
      {
        DateFormat = "%Y/%m/%d@%H:%M:%S%G";
      }
      else
      {
        Remove(FIELD_DATE_FORMAT_PROPERTY_NAME);
      }
    }

    /// <summary>
    /// Keeps the entry only for a string field whose flag is true, so a stored false is removed as
    /// well.
    /// </summary>
    public void ValidateMultiValueFacet()
    {
      if (!IsStringType() || !MultiValueFacet)
      {
        Remove(FIELD_MULTI_VALUE_FACET_PROPERTY_NAME);
      }
    }

    public void ValidateMultiValueFacetTokenizers()
    {
      if (!MultiValueFacet)
      {
        Remove(FIELD_MULTI_VALUE_FACET_TOKENIZER_PROPERTY_NAME);
      }
    }

    public void ValidateFacet()
    {
      if (MultiValueFacet)
      {
        Facet = false;
      }
    }

    /// <summary>
    /// This check and the next three remove options that are kept only for string fields: merge
    /// with lexicon, sort, ranking and stemming.
    /// </summary>
    public void ValidateMergeWithLexicon()
    {
      if (!IsStringType())
      {
        Remove(FIELD_MERGE_WITH_LEXICON_PROPERTY_NAME);
      }
    }

    public void ValidateSort()
    {
      if (!IsStringType())
      {
        Remove(FIELD_SORT_PROPERTY_NAME);
      }
    }

    public void ValidateRanking()
    {
      if (!IsStringType())
      {
        Remove(FIELD_RANKING_PROPERTY_NAME);
      }
    }

    public void ValidateStemming()
    {
      if (!IsStringType())
      {
        Remove(FIELD_STEMMING_PROPERTY_NAME);
      }
    }

    /// <summary>
    /// The reverse of the checks above: the numeric-query cache option is removed only for string
    /// fields.
    /// </summary>
    public void ValidateUseCacheForNumericQuery()
    {
      if (IsStringType())
      {
        Remove(FIELD_USE_CACHE_FOR_NUMERIC_QUERY_PROPERTY_NAME);
      }
    }

    /// <summary>
    /// Lists the compared properties together with Description, System and DateFormat. String
    /// values are joined raw, so an empty string shows as nothing after the equals sign.
    /// </summary>
    public override string ToString()
    {
      return "Name=" + Name + ", " +
        $"Type={Type}, " +
        "Description=" + Description + ", " +
        $"System={System}, " +
        $"Facet={Facet}, " +
        $"MultiValueFacet={MultiValueFacet}, " +
        "MultiValueFacetTokenizers=" + MultiValueFacetTokenizers + ", " +
        $"Sort={Sort}, " +
        $"Ranking={Ranking}, " +
        $"Stemming={Stemming}, " +
        $"MergeWithLexicon={MergeWithLexicon}, " +
        $"IncludeInQuery={IncludeInQuery}, " +
        $"IncludeInResults={IncludeInResults}, " +
        "DateFormat=" + DateFormat + ", " +
        $"UseCacheForComputedFacet={UseCacheForComputedFacet}, " +
        $"UseCacheForNestedQuery={UseCacheForNestedQuery}, " +
        $"UseCacheForNumericQuery={UseCacheForNumericQuery}, " +
        $"UseCacheForSort={UseCacheForSort}";
    }

    #region Equals

    /// <summary>
    /// Returns false for null. Otherwise it needs every helper to match, and the &amp;&amp; chain
    /// stops at the first group that differs.
    /// </summary>
    public bool IsEqualTo(CloudFieldConfig p_FieldConfig)
    {
      return p_FieldConfig != null &&
             AreBasicAttributesEqualTo(p_FieldConfig) &&
             AreOptionsEqualTo(p_FieldConfig) &&
             AreCacheOptionsEqualTo(p_FieldConfig);
    }

    /// <summary>
    /// Checks the same properties as IsEqualTo, so for a non-null argument it returns an empty
    /// string exactly when IsEqualTo is true. A property added to one side must be added to the
    /// other to keep them in step.
    /// </summary>
    public string GetDifference(CloudFieldConfig p_FieldConfig)
    {
      if (p_FieldConfig == null)
      {
        return "CloudFieldConfig is null.";
      }

      // Union keeps first-seen order and each label appears once, so nothing is dropped. Example:
      // names "a" and "b" and Facet true versus false give "Name: (a|b), Facet: (True|False)".
      return string.Join(", ", GetDifferencesForBasicAttributes(p_FieldConfig).Union(GetDifferencesForOptions(p_FieldConfig)).Union(GetDifferencesForCacheOptions(p_FieldConfig)));
    }

    private bool AreBasicAttributesEqualTo(CloudFieldConfig p_FieldConfig)
    {
      // string.Equals with two strings compares ordinally and case-sensitively, so "Title" and
      // "title" count as different names.
      return string.Equals(Name, p_FieldConfig.Name) && Type == p_FieldConfig.Type;
    }

    /// <summary>
    /// Ranking is checked within the include group, not with the query options.
    /// </summary>
    private bool AreOptionsEqualTo(CloudFieldConfig p_FieldConfig)
    {
      return AreFacetOptionsEqualTo(p_FieldConfig)
        && AreIncludeOptionsEqualTo(p_FieldConfig)
        && AreQueryOptionsEqualTo(p_FieldConfig);
    }

    private bool AreQueryOptionsEqualTo(CloudFieldConfig p_FieldConfig)
    {
      return MergeWithLexicon == p_FieldConfig.MergeWithLexicon &&
        Sort == p_FieldConfig.Sort &&
        Stemming == p_FieldConfig.Stemming;
    }

    private bool AreFacetOptionsEqualTo(CloudFieldConfig p_FieldConfig)
    {
      return string.Equals(MultiValueFacetTokenizers, p_FieldConfig.MultiValueFacetTokenizers) && Facet == p_FieldConfig.Facet
        && MultiValueFacet == p_FieldConfig.MultiValueFacet;
    }

    private bool AreIncludeOptionsEqualTo(CloudFieldConfig p_FieldConfig)
    {
      return IncludeInResults == p_FieldConfig.IncludeInResults && IncludeInQuery == p_FieldConfig.IncludeInQuery
        && Ranking == p_FieldConfig.Ranking;
    }

    private bool AreCacheOptionsEqualTo(CloudFieldConfig p_FieldConfig)
    {
      return UseCacheForComputedFacet == p_FieldConfig.UseCacheForComputedFacet
        && UseCacheForNestedQuery == p_FieldConfig.UseCacheForNestedQuery
        && UseCacheForNumericQuery == p_FieldConfig.UseCacheForNumericQuery
        && UseCacheForSort == p_FieldConfig.UseCacheForSort;
    }

    /// <summary>
    /// Iterator methods: they are evaluated lazily, when GetDifference enumerates the result. Each
    /// yields one entry per differing property, in the order of the checks.
    /// </summary>
    private IEnumerable<string> GetDifferencesForBasicAttributes(CloudFieldConfig p_FieldConfig)
    {
      if (!string.Equals(Name, p_FieldConfig.Name))
      {
        yield return GetDifferenceForField("Name", Name, p_FieldConfig.Name);
      }

      if (Type != p_FieldConfig.Type)
      {
        yield return GetDifferenceForField("Type", Type, p_FieldConfig.Type);
      }
    }

    private IEnumerable<string> GetDifferencesForOptions(CloudFieldConfig p_FieldConfig)
    {
      if (!string.Equals(MultiValueFacetTokenizers, p_FieldConfig.MultiValueFacetTokenizers))
      {
        yield return GetDifferenceForField("MultiValueFacetTokenizers", MultiValueFacetTokenizers, p_FieldConfig.MultiValueFacetTokenizers);
      }

      if (Facet != p_FieldConfig.Facet)
      {
        yield return GetDifferenceForField("Facet", Facet, p_FieldConfig.Facet);
      }

      if (IncludeInResults != p_FieldConfig.IncludeInResults)
      {
        yield return GetDifferenceForField("IncludeInResults", IncludeInResults, p_FieldConfig.IncludeInResults);
      }

      if (IncludeInQuery != p_FieldConfig.IncludeInQuery)
      {
        yield return GetDifferenceForField("IncludeInQuery", IncludeInQuery, p_FieldConfig.IncludeInQuery);
      }

      if (MergeWithLexicon != p_FieldConfig.MergeWithLexicon)
      {
        yield return GetDifferenceForField("MergeWithLexicon", MergeWithLexicon, p_FieldConfig.MergeWithLexicon);
      }

      if (MultiValueFacet != p_FieldConfig.MultiValueFacet)
      {
        yield return GetDifferenceForField("MultiValueFacet", MultiValueFacet, p_FieldConfig.MultiValueFacet);
      }

      if (Sort != p_FieldConfig.Sort)
      {
        yield return GetDifferenceForField("Sort", Sort, p_FieldConfig.Sort);
      }

      if (Ranking != p_FieldConfig.Ranking)
      {
        yield return GetDifferenceForField("Ranking", Ranking, p_FieldConfig.Ranking);
      }

      if (Stemming != p_FieldConfig.Stemming)
      {
        yield return GetDifferenceForField("Stemming", Stemming, p_FieldConfig.Stemming);
      }
    }

    private IEnumerable<string> GetDifferencesForCacheOptions(CloudFieldConfig p_FieldConfig)
    {
      if (UseCacheForComputedFacet != p_FieldConfig.UseCacheForComputedFacet)
      {
        yield return GetDifferenceForField("UseCacheForComputedFacet", UseCacheForComputedFacet, p_FieldConfig.UseCacheForComputedFacet);
      }

      if (UseCacheForNestedQuery != p_FieldConfig.UseCacheForNestedQuery)
      {
        yield return GetDifferenceForField("UseCacheForNestedQuery", UseCacheForNestedQuery, p_FieldConfig.UseCacheForNestedQuery);
      }

      if (UseCacheForNumericQuery != p_FieldConfig.UseCacheForNumericQuery)
      {
        yield return GetDifferenceForField("UseCacheForNumericQuery", UseCacheForNumericQuery, p_FieldConfig.UseCacheForNumericQuery);
      }

      if (UseCacheForSort != p_FieldConfig.UseCacheForSort)
      {
        yield return GetDifferenceForField("UseCacheForSort", UseCacheForSort, p_FieldConfig.UseCacheForSort);
      }
    }

    /// <summary>
    /// Formats one mismatch as "Name: (this|other)". Values go through their default ToString, so
    /// booleans show as True or False and Type shows as the enum member name.
    /// </summary>
    private string GetDifferenceForField(string p_Name, object p_CurrentValue, object p_OtherValue)
    {
      return $"{p_Name}: ({p_CurrentValue}|{p_OtherValue})";
    }

    #endregion Equals

    /// <summary>
    /// Depends on the Type getter, so a missing or unparseable type also counts as a string.
    /// </summary>
    private bool IsStringType()
    {
      return Type == CloudFieldTypes.STRING;
    }

    private bool IsDateType()
    {
      return Type == CloudFieldTypes.DATE;
    }
  }
}
