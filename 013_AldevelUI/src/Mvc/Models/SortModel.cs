/*
 * Reads sort settings from the rendering parameters and turns them into a lowercase sort criteria
 * string, and checks that those settings are usable. Type comes from a value set through the
 * property, or else from the "SortType" parameter, with Relevancy as the default. Validation
 * depends on the type. Distance sorts need a distance field name. Field sorts need a field, and
 * only when that passes is the field name checked against the names of the current index's fields.
 * Those names are cached per index name and shared by all instances, so each index's field configs
 * are loaded once until ResetCache.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Aldevel.AbstractLayer.Exceptions;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Mvc.Models
{
  /// <summary>
  /// Auxiliary model for sort components.
  /// </summary>
  /// <obsolete>This class will be removed in version 5 of Aldevel for Sitecore.</obsolete>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class SortModel : BaseModel, ISortModel
  {
    #region Fields

    /// <summary>
    /// Guards the lazy creation of the shared cache in FieldCacheHandler.
    /// </summary>
    private static readonly object s_Lock = new object();

    /// <summary>
    /// Shared by every SortModel instance; it stays null until FieldCacheHandler is first read and
    /// again after ResetCache.
    /// </summary>
    private static FieldsPerIndexCache s_FieldCacheHandler;
    /// <summary>
    /// Null means no value was assigned through the Type setter, so Type falls back to the
    /// rendering parameter.
    /// </summary>
    private SortType? m_SortType;
    private ISearchIndex m_Index;
    private IFieldsHandlerUtility m_FieldsHandlerUtility;

    #endregion

    #region Class : FieldsPerIndexCache

    private class FieldsPerIndexCache
    {
      #region Fields

      /// <summary>
      /// Keys are index names compared without regard to case, and each stored set of field names
      /// also ignores case.
      /// </summary>
      private readonly ConcurrentDictionary<string, HashSet<string>> s_Cache;

      #endregion

      #region Constructors

      public FieldsPerIndexCache()
      {
        s_Cache = new ConcurrentDictionary<string, HashSet<string>>(System.StringComparer.OrdinalIgnoreCase);
      }

      #endregion

      #region Methods

      public HashSet<string> GetOrUpdateFieldsForIndex(IFieldsHandlerUtility p_FieldsHandlerUtility, string p_IndexName)
      {
        HashSet<string> hashSet;
        // Once stored, an index's field list is never refreshed; new fields are only seen after
        // ResetCache drops the whole cache. If two threads miss at the same time, both build a set
        // and TryAdd keeps the first, but each caller returns the set it built.
        if (!s_Cache.TryGetValue(p_IndexName, out hashSet))
        {
          var allFields = new HashSet<string>(p_FieldsHandlerUtility.GetCompleteFieldConfigs(p_IndexName).Select(field => field.AldevelFieldName), System.StringComparer.OrdinalIgnoreCase);
          s_Cache.TryAdd(p_IndexName, allFields);
          hashSet = allFields;
        }

        return hashSet;
      }

      #endregion
    }

    #endregion

    #region Properties

    private static FieldsPerIndexCache FieldCacheHandler
    {
      get
      {
        // The outer check skips the lock on every read after creation, and the inner check stops a
        // second thread that waited on the lock from replacing the instance the first one created.
        if (s_FieldCacheHandler == null)
        {
          lock (s_Lock)
          {
            if (s_FieldCacheHandler == null)
            {
              s_FieldCacheHandler = new FieldsPerIndexCache();
            }
          }
        }

        return s_FieldCacheHandler;
      }
    }

    /// <summary>
    /// Gets the sort id.
    /// </summary>
    /// <value>
    /// The sort id.
    /// </value>
    public string SortId
    {
      get { return GetUniqueID("ItemId", Field); }
    }

    /// <summary>
    /// Gets the criteria.
    /// </summary>
    /// <value>
    /// The criteria.
    /// </value>
    public string Criteria
    {
      get
      {
        string criteria;
        // Example: for a field sort on "Price" with Direction Ascending and ToggleDirection set,
        // the criteria become "price ascending,price descending". For a Relevancy sort they are
        // just "relevancy".
        if (this.Type == SortType.Field)
        {
          criteria = Field;
        }
        else if (Type == SortType.Distance)
        {
          criteria = GetDistanceSortCriteria();
        }
        else
        {
          criteria = Type.ToString();
        }

        // Only date, field and distance sorts get a direction appended; other types use their enum
        // name alone.
        if (Type == SortType.Date || Type == SortType.Field || Type == SortType.Distance)
        {
          criteria = FormatFieldCriterionWithOrder(criteria);
        }

        // Lowercasing applies to the whole string, including the field names and the direction
        // words.
        return criteria.ToLowerInvariant();
      }
    }

    /// <summary>
    /// Gets the direction.
    /// </summary>
    /// <value>
    /// The direction.
    /// </value>
    public SortDirection Direction
    {
      get
      {
        return ParametersHelper.GetListValueParamAsEnum("SortDirection", SortDirection.Ascending);
      }
    }

    /// <summary>
    /// Gets the field.
    /// </summary>
    /// <value>
    /// The field.
    /// </value>
    public string Field
    {
      get
      {
        return ParametersHelper.GetFieldParam("SortField");
      }
    }

    /// <summary>
    /// Gets the inverted sort direction.
    /// </summary>
    /// <value>
    /// The inverted sort direction.
    /// </value>
    public SortDirection InvertedSortDirection
    {
      get
      {
        return Direction == SortDirection.Ascending ? SortDirection.Descending : SortDirection.Ascending;
      }
    }

    /// <summary>
    /// Gets the title.
    /// </summary>
    /// <value>
    /// The title.
    /// </value>
    public string Title
    {
      get
      {
        return ParametersHelper.GetStringParam("Title");
      }
    }

    /// <summary>
    /// Gets the toggle direction.
    /// </summary>
    /// <value>
    /// The toggle direction.
    /// </value>
    public bool ToggleDirection
    {
      get
      {
        return ParametersHelper.GetBoolParam("ToggleDirection");
      }
    }

    /// <summary>
    /// Gets the type.
    /// </summary>
    /// <value>
    /// The type.
    /// </value>
    public SortType Type
    {
      get
      {
        // A value assigned through the setter always takes precedence over the "SortType"
        // parameter.
        return m_SortType.HasValue ? m_SortType.Value : ParametersHelper.GetListValueParamAsEnum("SortType", SortType.Relevancy);
      }
      set
      {
        m_SortType = value;
      }
    }

    #endregion

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="SortModel" /> class.
    /// </summary>
    public SortModel()
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="SortModel" /> class.
    /// </summary>
    /// <param name="p_BaseModelConfiguration">The base model configuration.</param>
    public SortModel(BaseModelConfiguration p_BaseModelConfiguration)
      : base(p_BaseModelConfiguration)
    {
      // These checks run before the constructor dereferences Rendering.Item to fetch the index.
      Precondition.NotNull(p_BaseModelConfiguration.AldevelIndexFetcher, () => p_BaseModelConfiguration.AldevelIndexFetcher);
      Precondition.NotNull(p_BaseModelConfiguration.Rendering, () => p_BaseModelConfiguration.Rendering);
      Precondition.NotNull(p_BaseModelConfiguration.Rendering.Item, () => p_BaseModelConfiguration.Rendering.Item);

      m_FieldsHandlerUtility = p_BaseModelConfiguration.FieldsHandlerUtility;
      m_Index = p_BaseModelConfiguration.AldevelIndexFetcher.GetAldevelSearchIndex(p_BaseModelConfiguration.Rendering.Item);

      // With this constructor a missing index fails construction, so the field existence check
      // later has an index name to look up.
      if (m_Index == null)
      {
        throw new MissingSearchIndexException("There must be at least one Aldevel index.");
      }
    }

    #endregion

    #region Methods

    /// <summary>
    /// Initializes the helpers.
    /// </summary>
    /// <param name="p_Rendering">The rendering.</param>
    protected override void InitializeHelpers(Aldevel.Framework.Renderings.IRendering p_Rendering)
    {
      base.InitializeHelpers(p_Rendering);

      // Both the index and the fields utility are replaced here, and the utility is built from the
      // freshly fetched index rather than taken from a configuration.
      m_Index = this.AldevelIndexFetcher.GetAldevelSearchIndex(p_Rendering.Item);
      m_FieldsHandlerUtility = new FieldsHandlerUtilityFactory().CreateFieldsHandlerUtility(m_Index);
    }

    private string FormatFieldCriterionWithOrder(string p_Field)
    {
      // Direction is written with the enum's name, for example "Price Ascending", and is
      // lowercased later by Criteria.
      var fieldWithOrder = string.Format("{0} {1}", p_Field, Direction);

      if (ToggleDirection)
      {
        fieldWithOrder += string.Format(",{0} {1}", p_Field, InvertedSortDirection);
      }

      return fieldWithOrder;
    }

    /// <summary>
    /// Called when [validate model].
    /// </summary>
    /// <param name="p_ErrorReport">The error report.</param>
    protected override void OnValidateModel(ErrorReport p_ErrorReport)
    {
      base.OnValidateModel(p_ErrorReport);

      // A distance sort returns early, so it never goes through the field checks.
      if (this.Type == SortType.Distance)
      {
        ValidateDistance(p_ErrorReport);
        return;
      }

      if (this.Type == SortType.Field)
      {
        ValidateField(p_ErrorReport);
        // The existence lookup runs only when the report is still valid, which keeps an empty
        // field name from being checked against the index.
        if (p_ErrorReport.IsValid)
        {
          ValidateFieldExists(p_ErrorReport);
        }
      }
    }

    private void ValidateFieldExists(ErrorReport p_ErrorReport)
    {
      // The cache is keyed by index name, so models on the same index share one field set.
      HashSet<string> allFields = FieldCacheHandler.GetOrUpdateFieldsForIndex(m_FieldsHandlerUtility, GetCurrentIndexName());
      string fieldWithoutPrefix = FieldRemovePrefix(Field);

      if (!allFields.Contains(fieldWithoutPrefix))
      {
        p_ErrorReport.AddError(this.Labels["The field does not exist."]);
      }
    }

    private string GetCurrentIndexName()
    {
      if (m_Index == null)
      {
        return string.Empty;
      }

      return m_Index.Name;
    }

    private string FieldRemovePrefix(string p_Field)
    {
      // Every '@' is removed, not just a leading one; for example "@title" becomes "title" before
      // the lookup.
      return p_Field.Replace('@'.ToString(), "");
    }

    private void ValidateDistance(ErrorReport p_ErrorReport)
    {
      if (string.IsNullOrEmpty(ParametersHelper.GetListValueParam("DistanceFieldName")))
      {
        p_ErrorReport.AddError(this.Labels["The distance field name needs to be set."]);
      }
    }

    private void ValidateField(ErrorReport p_ErrorReport)
    {
      if (string.IsNullOrEmpty(this.Field))
      {
        p_ErrorReport.AddError(this.Labels["The specified default sort type requires the selection of a sort field."]);
      }
    }

    private string GetDistanceSortCriteria()
    {
      return ToAldevelFieldName(ParametersHelper.GetListValueParam("DistanceFieldName"), true);
    }

    /// <summary>
    /// The next read of FieldCacheHandler creates a new, empty cache, so each index's field configs
    /// are fetched again on first use.
    /// </summary>
    internal static void ResetCache()
    {
      s_FieldCacheHandler = null;
    }

    #endregion
  }
}
