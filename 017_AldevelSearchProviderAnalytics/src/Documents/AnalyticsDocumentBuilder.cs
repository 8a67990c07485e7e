/*
 * Builds the search document for one Sitecore analytics indexable (contact, contact tag, visit,
 * visit page or page event) by overriding steps of the base builder. Both the unique URI and the
 * clickable URI come from the item link factory; the result is computed once and cached in
 * m_ItemUri, so the two steps share one lookup. Metadata gets a fixed content type, a modified
 * date read from a per-type timestamp field, and a title built from the "type" field and the
 * unique id. For contacts, a required field is filled with a default when it is absent.
 * Permissions come from the Experience Profile item in the core database, not from the indexable.
 * The analytics-field, workflow and binary-data steps are empty.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using Sitecore.ContentSearch;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.SearchProvider.FieldConfiguration;
using Aldevel.SearchProvider.FieldReaders;
using Aldevel.SearchProvider.Analytics.Fields;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Documents;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Log;
using Aldevel.Framework.CNL;
using System.Reflection;

namespace Aldevel.SearchProvider.Analytics.Documents
{
    public class AnalyticsDocumentBuilder : AbstractDocumentBuilder
    {
        #region Attributes - Private Members

        /// <summary>
        /// Shared by both dictionaries, so a contact's modified date and its required field use the
        /// same field name.
        /// </summary>
        private const string CONTACT_LATEST_VISIT_DATE_FIELD_NAME = "contact.LatestVisitDate";
        private readonly ISitecoreFactory m_SitecoreFactory;
        /// <summary>
        /// Cached clickable URI; stays null until GetIndexableUri first runs, then holds that
        /// result for the life of this builder.
        /// </summary>
        private string m_ItemUri;

        #endregion

        #region Static Fields

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Maps each indexable type to the field that holds its timestamp. Types not listed get the
        /// current time in SetModifiedDate.
        /// </summary>
        private static readonly Dictionary<Type, string> s_ModifiedDateFields = new Dictionary<Type, string>
            {
                { typeof(Sitecore.ContentSearch.Analytics.Models.ContactIndexable), CONTACT_LATEST_VISIT_DATE_FIELD_NAME},
                { typeof(Sitecore.ContentSearch.Analytics.Models.ContactTagIndexable), "contactTag.DateTime"},
                { typeof(Sitecore.ContentSearch.Analytics.Models.VisitIndexable), "visit.EndDateTime"},
                { typeof(Sitecore.ContentSearch.Analytics.Models.VisitPageEventIndexable), "visitPageEvent.DateTime"},
                { typeof(Sitecore.ContentSearch.Analytics.Models.VisitPageIndexable), "visitPage.DateTime"}
            };
        /// <summary>
        /// Fields that must be in Metadata for a type. Only contacts have an entry: when
        /// contact.LatestVisitDate is missing, it is set to the current time.
        /// </summary>
        private static readonly Dictionary<Type, AnalyticsRequiredField> s_RequiredFields = new Dictionary<Type, AnalyticsRequiredField>
            {
                { typeof(Sitecore.ContentSearch.Analytics.Models.ContactIndexable), new AnalyticsRequiredField() {Name = CONTACT_LATEST_VISIT_DATE_FIELD_NAME, DefaultValueFunction = () => DateTime.Now } }
            };

        #endregion

        #region Constructors

        public AnalyticsDocumentBuilder(IIndexableWrapper p_Indexable,
                                IFieldReaderFactory p_FieldReaderFactory,
                                IFieldConfigurationFactory p_FieldConfigurationFactory,
                                IItemLinkFactory p_ItemLinkFactory,
                                IAccessRulesHierarchyFactory p_ReadAccessRuleFactory,
                                IPipelineRunnerHandler p_PipelineRunnerHandler,
                                IPipelineArgsFactory p_PipelineArgsFactory,
                                ISitecoreFactory p_SitecoreFactory,
                                AldevelIndexConfiguration p_Configuration,
                                PropertyStoreConfig p_PropertyStoreConfig)
            : base(p_Indexable, p_FieldReaderFactory, p_FieldConfigurationFactory, p_ItemLinkFactory, p_ReadAccessRuleFactory, p_PipelineRunnerHandler, p_PipelineArgsFactory, p_Configuration, p_PropertyStoreConfig)
        {
            Precondition.NotNull(p_SitecoreFactory, () => p_SitecoreFactory);

            m_SitecoreFactory = p_SitecoreFactory;
        }

        #endregion

        #region AnalyticsDocumentBuilder Implementation

        public override void AddAldevelUniqueUri()
        {
            s_Logger.TraceEntering("AddAldevelUniqueUri");

            // Uses the same cached value as AddLinks, so a document's Uri and ClickableUri are
            // always equal.
            Document.Uri = GetIndexableUri();

            s_Logger.TraceExiting("AddAldevelUniqueUri");
        }

        public override void AddLinks()
        {
            s_Logger.TraceEntering("AddLinks");

            Document.ClickableUri = GetIndexableUri();

            s_Logger.TraceExiting("AddLinks");
        }

        public override void AddMetadata()
        {
            s_Logger.TraceEntering("AddMetadata");

            base.AddMetadata();
            // Set after the base call, so it replaces any content type the base step assigned.
            Document.ContentType = "sitecoreanalyticsitem";

            IIndexable indexable = m_Indexable.Indexable;
            SetModifiedDate(indexable);
            SetTitle(indexable);

            AnalyticsRequiredField requiredFieldInformation;
            // The lookup uses the exact runtime type. The default is added only when Metadata
            // lacks the name, so a real value already read from the item is kept. Example: a
            // ContactIndexable without contact.LatestVisitDate gets DateTime.Now through
            // AddSpecialField.
            if (s_RequiredFields.TryGetValue(indexable.GetType(), out requiredFieldInformation) && !Document.Metadata.ContainsKey(requiredFieldInformation.Name))
            {
                AddSpecialField(requiredFieldInformation.Name, requiredFieldInformation.DefaultValueFunction.Invoke());
            }

            s_Logger.TraceExiting("AddMetadata");
        }

        public override string GetPermanentId()
        {
            // The permanent id is the indexable's UniqueId rendered as text.
            return m_Indexable.Indexable.UniqueId.ToString();
        }

        public override void AddPermissions()
        {
            s_Logger.TraceEntering("AddPermissions");

            // We are supplying special permissions for analytics indexables. We're using the Experience Profile item.
            IItem experienceProfileItem = m_SitecoreFactory.GetDatabase("core").GetItem(AnalyticsConstants.EXPERIENCE_PROFILE_ITEM_ID);
            // The item is fetched on each call. If it is not found, Document.Permissions is left
            // as it was.
            if (experienceProfileItem != null)
            {
                Document.Permissions = m_ReadAccessRuleFactory.CreateAccessRulesHierarchy(experienceProfileItem);
            }

            s_Logger.TraceExiting("AddPermissions");
        }

        public override void AddSpecialFields()
        {
            s_Logger.TraceEntering("AddSpecialFields");

            AddSpecialField(SitecoreSpecialFields.UniqueID, m_Indexable.Indexable.UniqueId);
            AddSpecialField(SitecoreSpecialFields.DataSource, m_Indexable.Indexable.DataSource);
            // Every analytics document is marked as the latest version.
            AddSpecialField(SitecoreSpecialFields.LatestVersion, true);

            s_Logger.TraceExiting("AddSpecialFields");
        }

        /// <summary>
        /// Empty override, so this step adds nothing for analytics indexables; the same holds for
        /// the next two overrides.
        /// </summary>
        public override void AddAnalyticsFields()
        {
        }

        public override void AddWorkFlowState()
        {
        }

        public override void AddBinaryData()
        {
        }

        #endregion

        #region Private Methods

        private void SetModifiedDate(IIndexable p_Indexable)
        {
            // If not available, set modified date to now since index updates are much more salient than modification to the item that is being analyzed
            DateTime modifiedDate = DateTime.Now;

            string modifiedDateFieldName;
            // Matches on the exact runtime type, so a subclass of a listed type falls back to the
            // current time.
            if (s_ModifiedDateFields.TryGetValue(p_Indexable.GetType(), out modifiedDateFieldName))
            {
                IIndexableDataField timestampField = p_Indexable.GetFieldByName(modifiedDateFieldName);
                if (timestampField != null)
                {
                    // The cast expects the field value to be a boxed DateTime; a null or other
                    // value type throws here.
                    modifiedDate = (DateTime)timestampField.Value;
                }
            }

            Document.ModifiedDate = modifiedDate;
        }

        private void SetTitle(IIndexable p_Indexable)
        {
            // Default title to unique id
            Document.Title = Document.UniqueId;

            // Example: a type value of "Contact" and a UniqueId of "abc" give the title "Contact -
            // abc". A null value becomes an empty string in the concatenation, giving " - abc".
            IIndexableDataField type = p_Indexable.GetFieldByName("type");
            if (type != null)
            {
                Document.Title = type.Value?.ToString() + " - " + Document.Title;
            }
        }

        private string GetIndexableUri()
        {
            // Lazy, so AddAldevelUniqueUri and AddLinks call the link factory only once per
            // builder.
            if (m_ItemUri == null)
            {
                m_ItemUri = m_ItemLinkFactory.GetClickableUri(m_Indexable);
            }

            return m_ItemUri;
        }

        #endregion
    }
}
