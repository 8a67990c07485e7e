using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Templates;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Helpers
{
    /// <summary>
    /// FieldHelper class that contains all helper methods related to fields for UIWidgets.
    /// </summary>
    [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FieldHelper : IFieldHelper
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        private readonly ISitecoreHelper m_SitecoreHelper;
        private readonly ISitecoreFactory m_SitecoreFactory;
        private readonly ITemplateManager m_TemplateManager;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        /// <summary>
        /// Not readonly because EnsureFieldTypeResolver creates it on first use.
        /// </summary>
        private IFieldTypeResolver m_FieldTypeResolver;

        /// <summary>
        /// Each shorter constructor fills in default implementations and hands off to the next one,
        /// ending at the four-argument constructor.
        /// </summary>
        public FieldHelper()
            : this(new SitecoreHelper())
        {
        }

        public FieldHelper(ISitecoreHelper p_SitecoreHelper)
            : this(p_SitecoreHelper, new SitecoreFactoryWrapper(), new TemplateManagerWrapper())
        {
        }

        public FieldHelper(ISitecoreHelper p_SitecoreHelper, ISitecoreFactory p_SitecoreFactory, ITemplateManager p_TemplateManager)
            : this(p_SitecoreHelper, p_SitecoreFactory, p_TemplateManager, new PipelineRunnerHandler(new PipelineRunner()))
        {
        }

        public FieldHelper(ISitecoreHelper p_SitecoreHelper, ISitecoreFactory p_SitecoreFactory, ITemplateManager p_TemplateManager, IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(p_SitecoreHelper, () => p_SitecoreHelper);
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);
            Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

            m_SitecoreHelper = p_SitecoreHelper;
            m_SitecoreFactory = p_SitecoreFactory;
            m_TemplateManager = p_TemplateManager;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        /// <summary>
        /// FindFieldTypeByName
        /// </summary>
        /// <returns>the field type.</returns>
        public string FindFieldTypeByName(IDatabaseWrapper p_Database, string p_SitecoreFieldName)
        {
            Precondition.NotNull(p_Database, () => p_Database);
            Precondition.NotNull(p_SitecoreFieldName, () => p_SitecoreFieldName);

            // The resolver comes from the default search index configuration, not from p_Database,
            // which is only passed through to the lookup.
            EnsureFieldTypeResolver();
            return m_FieldTypeResolver.FindFieldTypeByName(p_Database, m_TemplateManager, p_SitecoreFieldName);
        }

        [System.Obsolete("Use \"IsSourceSpecific(IIndexable, string)\" instead.")]
        public bool IsFieldExternal(IIndexable p_Indexable, string p_FieldName)
        {
            // Always the exact negation of IsSourceSpecificField.
            return !IsSourceSpecificField(p_Indexable, p_FieldName);
        }

        public bool IsSourceSpecificField(IIndexable p_Indexable, string p_FieldName)
        {
            Precondition.NotNull(p_Indexable, () => p_Indexable);
            Precondition.NotEmpty(p_FieldName, () => p_FieldName);

            // The index field map must implement IAldevelFieldMap; otherwise the "as" cast yields
            // null and the call throws.
            return (m_SitecoreHelper.GetSearchIndex(p_Indexable).Configuration.FieldMap as IAldevelFieldMap).IsSourceSpecificField(p_FieldName);
        }

        /// <summary>
        /// Converts a Sitecore field name to a Aldevel field name by using the prefix of the scDatabase
        /// like this: @scdatabase_&lt;field name&gt;
        /// </summary>
        /// <param name="p_Indexable">The indexable.</param>
        /// <param name="p_SitecoreField">The Sitecore field.</param>
        /// <returns>The converted field name.</returns>
        public string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField)
        {
            Precondition.NotNull(p_Indexable, () => p_Indexable);
            Precondition.NotEmpty(p_SitecoreField, () => p_SitecoreField);

            // This overload always asks for the prefixed form.
            return ToAldevelFieldName(p_Indexable, p_SitecoreField, true);
        }

        public string ToAldevelFieldName(IIndexable p_Indexable, string p_SitecoreField, bool p_UsePrefix)
        {
            Precondition.NotNull(p_Indexable, () => p_Indexable);
            Precondition.NotEmpty(p_SitecoreField, () => p_SitecoreField);

            var index = m_SitecoreHelper.GetSearchIndex(p_Indexable);
            return m_SitecoreHelper.GetFieldNameTranslator(index).TranslateToAldevelFormat(p_SitecoreField, p_UsePrefix);
        }

        public string ToSitecoreFieldName(IIndexable p_Indexable, string p_AldevelField)
        {
            Precondition.NotEmpty(p_AldevelField, () => p_AldevelField);
            Precondition.NotNull(p_Indexable, () => p_Indexable);
            var index = m_SitecoreHelper.GetSearchIndex(p_Indexable);
            return m_SitecoreHelper.GetFieldNameTranslator(index).TranslateToSitecoreFormat(p_AldevelField);
        }

        /// <summary>
        /// Never returns null. A NoopFieldFetcher is returned, with a debug log entry, when no
        /// index is found, when its configuration is not a AldevelIndexConfiguration, or when there
        /// is no current database.
        /// </summary>
        public IFieldFetcher GetEffectiveFieldFetcher(string p_DatabaseName, bool p_IncludeExternalFields)
        {
            Precondition.NotNull(p_DatabaseName, () => p_DatabaseName);

            var fieldFetcherFactory = InstantiateFieldFetcherFactory(p_IncludeExternalFields);
            IFieldFetcher effectiveFieldFetcher = new NoopFieldFetcher();

            // Only the first index for the database name is used. The fetcher below is built from
            // the current database from GetDatabase(), not from p_DatabaseName.
            var index = m_SitecoreHelper.GetFirstIndexForDatabase(p_DatabaseName);

            if (index != null)
            {
                var aldevelIndexConfiguration = index.Configuration as AldevelIndexConfiguration;
                var database = m_SitecoreHelper.GetDatabase();

                if (aldevelIndexConfiguration != null && database != null)
                {
                    effectiveFieldFetcher = fieldFetcherFactory.GetEffectiveIndexedFieldFetcher(aldevelIndexConfiguration, new[] { database }, index.Name);
                }
                else if (aldevelIndexConfiguration == null)
                {
                    s_Logger.Debug(string.Format("The Aldevel index configuration could not be found for index \"{0}\".", index.Name));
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

        public IEnumerable<ITemplateFieldItem> GetTemplateFieldsByNames(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Names)
        {
            // Inner join on Name: the output follows the order of p_Names, names with no field are
            // dropped, and a repeated name yields its field again.
            return p_Names.Join(p_Fields, fieldName => fieldName, field => field.Name, (fieldName, field) => field);
        }

        public IEnumerable<ITemplateFieldItem> GetTemplateFieldsBySections(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_Sections)
        {
            // Matches on the section DisplayName, so fields come out grouped in the order of
            // p_Sections.
            return p_Sections.Join(p_Fields, sectionName => sectionName, field => field.Section.DisplayName, (sectionName, field) => field);
        }

        /// <summary>
        /// Filters fields based on whether or not they are digital asset fields and adding missing standard fields that people
        /// will normaly use in a UIWidgetResult control.
        /// </summary>
        /// <param name="p_Fields">fields in the given group</param>
        /// <param name="p_FieldNamesToInclude">field names to include even if they are normally filtered</param>
        /// <returns>Filtered list of fields based on fields that are non-digital asset fields</returns>
        public IEnumerable<ITemplateFieldItem> GetEditableFields(IEnumerable<ITemplateFieldItem> p_Fields, IEnumerable<string> p_FieldNamesToInclude)
        {
            // An empty field list is rejected rather than yielding an empty result.
            Precondition.EnumerableNotEmpty(p_Fields, () => p_Fields);
            Precondition.NotNull(p_FieldNamesToInclude, () => p_FieldNamesToInclude);

            // The template fetched as standardTemplate is always read from "master", whatever the
            // current database is.
            IDatabaseWrapper masterDatabase = m_SitecoreFactory.GetDatabase("master");
            var standardTemplate = m_TemplateManager.GetTemplate("{8CA06D6A-B353-44E8-BC31-B528C7306971}", masterDatabase);
            IEnumerable<global::Sitecore.Data.ID> standardFieldIds = standardTemplate.GetFields(true).Select(field => new global::Sitecore.Data.ID(field.ID));

            // Keeps every field not in that template, plus those of its fields whose DisplayName
            // is listed. OrderBy is stable, so fields in the same section keep their input order.
            // The query is deferred and runs when the result is enumerated.
            return p_Fields.Where(field => !standardFieldIds.Contains(field.ID) || p_FieldNamesToInclude.Contains(field.DisplayName))
                .OrderBy(field => field.Section.SortOrder);

        }

        /// <summary>
        /// Verifies if field type is a date.
        /// </summary>
        /// <param name="p_FieldType">Sitecore Field name.</param>
        /// <returns>Returns true if field type is date.</returns>
        public bool IsFieldDateType(string p_FieldType)
        {
            Precondition.NotEmpty(p_FieldType, () => p_FieldType);

            EnsureFieldTypeResolver();
            return m_FieldTypeResolver.IsDateType(p_FieldType);
        }

        /// <summary>
        /// Verifies if field type is numeric.
        /// </summary>
        /// <param name="p_FieldType">Sitecore Field name.</param>
        /// <returns>Returns true if field type is numeric.</returns>
        public bool IsFieldNumericalType(string p_FieldType)
        {
            Precondition.NotEmpty(p_FieldType, () => p_FieldType);

            EnsureFieldTypeResolver();
            return m_FieldTypeResolver.IsNumericalType(p_FieldType);
        }

        /// <summary>
        /// Created once per instance and reused afterwards. If the default index configuration is
        /// not a AldevelIndexConfiguration, null is passed to the resolver.
        /// </summary>
        private void EnsureFieldTypeResolver()
        {
            if (m_FieldTypeResolver == null)
            {
                var aldevelIndexConfiguration = m_SitecoreHelper.GetSearchIndex().Configuration as AldevelIndexConfiguration;
                m_FieldTypeResolver = new FieldTypeResolver(aldevelIndexConfiguration);
            }
        }

        private IFieldFetcherFactory InstantiateFieldFetcherFactory(bool p_IncludeExternalFields)
        {
            // A new factory is made on each call, carrying the include-external flag.
            return new FieldFetcherFactory(m_PipelineRunnerHandler, p_IncludeExternalFields);
        }
    }
}
