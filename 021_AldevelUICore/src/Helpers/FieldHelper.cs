using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Fields;
using Sitecore.ContentSearch;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Aldevel.UI.Core.Helpers
{
  /// <summary>A field helper.</summary>
  public class FieldHelper : IFieldHelper
  {
    /// <summary>
    /// Built lazily on first use by EnsureFieldTypeResolver, so it is the only field not set in the
    /// constructor and not readonly.
    /// </summary>
    private IFieldTypeResolver m_FieldTypeResolver;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
    private readonly ISitecoreFactory m_SitecoreFactory;
    private readonly ISitecoreHelper m_SitecoreHelper;
    private readonly ITemplateManager m_TemplateManager;

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>Initializes a new instance of the <see cref="FieldHelper" /> class.</summary>
    public FieldHelper() : this(new SitecoreHelper())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldHelper" /> class.
    /// Used to inject all necessary dependencies.
    /// </summary>
    /// <param name="p_SitecoreHelper">The sitecore helper.</param>
    public FieldHelper(ISitecoreHelper p_SitecoreHelper) : this(p_SitecoreHelper, new SitecoreFactoryWrapper(), new TemplateManagerWrapper())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="FieldHelper" /> class.
    /// Used to inject all necessary dependencies.
    /// </summary>
    /// <param name="p_SitecoreHelper">The sitecore helper.</param>
    /// <param name="p_SitecoreFactory">The sitecore factory.</param>
    /// <param name="p_TemplateManager">The template manager.</param>
    public FieldHelper(ISitecoreHelper p_SitecoreHelper, ISitecoreFactory p_SitecoreFactory, ITemplateManager p_TemplateManager) : this(p_SitecoreHelper, p_SitecoreFactory, p_TemplateManager, new PipelineRunnerHandler(new PipelineRunner()))
    {
    }

    /// <summary>
    /// Every other constructor chains here, so all four collaborators are always non-null after
    /// construction.
    /// </summary>
    public FieldHelper(ISitecoreHelper p_SitecoreHelper, ISitecoreFactory p_SitecoreFactory, ITemplateManager p_TemplateManager, IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
      Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      this.m_SitecoreHelper = p_SitecoreHelper;
      this.m_SitecoreFactory = p_SitecoreFactory;
      this.m_TemplateManager = p_TemplateManager;
      this.m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    /// <summary>
    /// Returns the type of the field given its name.
    /// </summary>
    /// <param name="p_Database">The database.</param>
    /// <param name="p_SitecoreFieldName">The name of the field.</param>
    /// <returns>The type of the field.</returns>
    public string FindFieldTypeByName(IDatabaseWrapper p_Database, string p_SitecoreFieldName)
    {
      Precondition.NotNull(p_Database, () => p_Database);
      Precondition.NotNull(p_SitecoreFieldName, () => p_SitecoreFieldName);

      // The resolver is created from whatever search index the helper returns at the first call
      // and is then reused by this instance for later calls.
      this.EnsureFieldTypeResolver();

      return this.m_FieldTypeResolver.FindFieldTypeByName(p_Database, this.m_TemplateManager, p_SitecoreFieldName);
    }

    /// <summary>
    /// Returns field of a template, which may be edited, and is also specified in the explicit list.
    /// </summary>
    /// <param name="p_Fields">The fields.</param>
    /// <param name="p_FieldNamesToInclude">A list of field names to include.</param>
    /// <returns>The editable fields.</returns>
    public IEnumerable<ITemplateFieldItem> GetEditableFields(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_FieldNamesToInclude)
    {
      // An empty field list is rejected rather than returning an empty result.
      Precondition.EnumerableNotEmpty(p_Fields, () => p_Fields);
      Precondition.NotNull(p_FieldNamesToInclude, () => p_FieldNamesToInclude);

      var master = this.m_SitecoreFactory.GetDatabase("master");

      // {8CA06D6A-B353-44E8-BC31-B528C7306971} is the ID for Sitecore's "Standard fields" section
      var standardFieldSection = this.m_TemplateManager.GetTemplate("{8CA06D6A-B353-44E8-BC31-B528C7306971}", master);
      // This query is deferred, so it is evaluated again for every field tested in the filter
      // below.
      var standardFieldIds = standardFieldSection.GetFields(true).Select(field => new Sitecore.Data.ID(field.ID));

      // A standard field is kept only when its display name is in the include list; all other
      // fields are always kept. Ordering is by section sort order only, so fields within a section
      // keep their input order.
      return p_Fields.Where(field => !standardFieldIds.Contains(field.ID) || p_FieldNamesToInclude.Contains(field.DisplayName)).OrderBy(field => field.Section.SortOrder);
    }

    /// <summary>
    /// Create and returns the effective field fetcher based on the operation context.
    /// </summary>
    /// <param name="p_DatabaseName">Name of the database from which the search index field fetcher will be read.</param>
    /// <param name="p_IncludeExternalFields">True to include the external fields.</param>
    /// <returns>
    /// A field fetcher composed of all indexed fields.
    /// </returns>
    public IFieldFetcher GetEffectiveFieldFetcher(string p_DatabaseName, bool p_IncludeExternalFields)
    {
      Precondition.NotNull(p_DatabaseName, () => p_DatabaseName);

      IFieldFetcherFactory fieldFetcherFactory = this.InstantiateFieldFetcherFactory(p_IncludeExternalFields);

      // Starts as a no-op fetcher so callers always get a usable fetcher, even when the index, its
      // configuration or the context database is missing.
      IFieldFetcher effectiveFieldFetcher = new NoopFieldFetcher();


      // Only the first index found for the database is used, even if several exist.
      ISearchIndex searchIndex = this.m_SitecoreHelper.GetFirstIndexForDatabase(p_DatabaseName);

      if (searchIndex != null)
      {
        AldevelIndexConfiguration indexConfiguration = searchIndex.Configuration as AldevelIndexConfiguration;

        IDatabaseWrapper contextDatabase = this.m_SitecoreHelper.GetDatabase();

        if (indexConfiguration != null && contextDatabase != null)
        {
          // The fetcher is built against the context database, not the database named by the
          // parameter, which only selects the index.
          effectiveFieldFetcher = fieldFetcherFactory.GetEffectiveIndexedFieldFetcher(indexConfiguration, new[] { contextDatabase }, searchIndex.Name);
        }
        else if (indexConfiguration == null)
        {
          s_Logger.Debug(string.Format("The Aldevel index configuration could not be found for index \"{0}\".", searchIndex.Name));
        }
        else
        {
          s_Logger.Debug("The current database could not be found.");
        }
      }
      else
      {
        s_Logger.Debug(string.Format("The search index could not be found for database \"{0}\".", p_DatabaseName));
      }

      return effectiveFieldFetcher;
    }

    /// <summary>
    /// Join keeps the order of the names and yields one field per match, so a duplicate name or two
    /// fields sharing a name give repeated results. Names with no matching field are dropped.
    /// </summary>
    public IEnumerable<ITemplateFieldItem> GetTemplateFieldsByNames(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Names)
    {
      return p_Names.Join(p_Fields, fieldName => fieldName, field => field.Name, (fieldName, field) => field);
    }

    /// <summary>
    /// Matching is on the section display name; a field appears once per matching entry in the
    /// section list.
    /// </summary>
    public IEnumerable<ITemplateFieldItem> GetTemplateFieldsBySections(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Sections)
    {
      return p_Sections.Join(p_Fields, sectionName => sectionName, field => field.Section.DisplayName, (sectionName, field) => field);
    }

    /// <summary>Determines whether [is field date type] [the specified p_field type].</summary>
    /// <param name="p_FieldType">The field type.</param>
    /// <returns>
    ///   <c>true</c> if field type is date type; otherwise, <c>false</c>.
    /// </returns>
    public bool IsFieldDateType(string p_FieldType)
    {
      Precondition.NotEmpty(p_FieldType, () => p_FieldType);
      this.EnsureFieldTypeResolver();

      return this.m_FieldTypeResolver.IsDateType(p_FieldType);
    }

    /// <summary>
    /// Determines whether the index has the field provided or not.
    /// </summary>
    /// <param name="p_FieldName">Name of the field.</param>
    /// <param name="p_Indexable">An indexable.</param>
    /// <returns>
    /// True if the field name is one of the 'source specific field names'.
    /// </returns>
    public bool IsSourceSpecificField(IIndexable p_Indexable, string p_FieldName)
    {
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      Precondition.NotEmpty(p_FieldName, () => p_FieldName);

      // The field map is cast with 'as', so a field map that is not an IAldevelFieldMap ends in a
      // NullReferenceException rather than false.
      return (m_SitecoreHelper.GetSearchIndex(p_Indexable).Configuration.FieldMap as IAldevelFieldMap).IsSourceSpecificField(p_FieldName);
    }

    /// <summary>Determines whether [is field numerical type] [the specified p_field type].</summary>
    /// <param name="p_FieldType">The field type.</param>
    /// <returns>
    ///   <c>true</c> if field type is numerical type; otherwise, <c>false</c>.
    /// </returns>
    public bool IsFieldNumericalType(string p_FieldType)
    {
      Precondition.NotEmpty(p_FieldType, () => p_FieldType);
      this.EnsureFieldTypeResolver();

      return this.m_FieldTypeResolver.IsNumericalType(p_FieldType);
    }

    /// <summary>Translates the Sitecore field name to a Aldevel field name.</summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <param name="p_SitecoreField">The name of the Sitecore field.</param>
    /// <returns>The Aldevel field name.</returns>
    public string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField)
    {
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      Precondition.NotEmpty(p_SitecoreField, () => p_SitecoreField);

      // Defaults to translating with the prefix.
      return this.ToAldevelFieldName(p_Indexable, p_SitecoreField, true);
    }

    /// <summary>Translates the Sitecore field name to a Aldevel field name.</summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <param name="p_SitecoreField">The name of the Sitecore field.</param>
    /// <param name="p_UsePrefix">if set to <c>true</c> [p use prefix].</param>
    /// <returns>The Aldevel field name.</returns>
    public string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField, bool p_UsePrefix)
    {
      Precondition.NotNull(p_Indexable, () => p_Indexable);
      Precondition.NotEmpty(p_SitecoreField, () => p_SitecoreField);

      var index = m_SitecoreHelper.GetSearchIndex(p_Indexable);
      return m_SitecoreHelper.GetFieldNameTranslator(index).TranslateToAldevelFormat(p_SitecoreField, p_UsePrefix);
    }

    /// <summary>Translates the aldevel field name to a Sitecore field name.</summary>
    /// <param name="p_Indexable">The indexable.</param>
    /// <param name="p_AldevelField">The name of the Aldevel field.</param>
    /// <returns>The Sitecore field name.</returns>
    public string ToSitecoreFieldName(IIndexable p_Indexable, string p_AldevelField)
    {
      Precondition.NotEmpty(p_AldevelField, () => p_AldevelField);
      Precondition.NotNull(p_Indexable, () => p_Indexable);

      var index = m_SitecoreHelper.GetSearchIndex(p_Indexable);
      return m_SitecoreHelper.GetFieldNameTranslator(index).TranslateToSitecoreFormat(p_AldevelField);
    }

    /// <summary>
    /// Ensures the field type resolver.
    /// </summary>
    private void EnsureFieldTypeResolver()
    {
      if (this.m_FieldTypeResolver == null)
      {
        // If the index configuration is not a AldevelIndexConfiguration, the resolver is built
        // with null.
        var indexConfiguration = this.m_SitecoreHelper.GetSearchIndex().Configuration as AldevelIndexConfiguration;
        this.m_FieldTypeResolver = new FieldTypeResolver(indexConfiguration);
      }
    }

    /// <summary>
    /// Prepare the field fetcher factory.
    /// </summary>
    /// <param name="p_IncludeExternalFields">True to include the external fields.</param>
    /// <returns>
    /// Instance of the field fetcher factory.
    /// </returns>
    private IFieldFetcherFactory InstantiateFieldFetcherFactory(bool p_IncludeExternalFields)
    {
      return new FieldFetcherFactory(this.m_PipelineRunnerHandler, p_IncludeExternalFields);
    }
  }
}
