/*
 * Removes from the collected field list every field whose name belongs to the configured excluded
 * field IDs, unless some other field item with that name is not excluded. Process snapshots the
 * current list, resolves the excluded IDs to names through the index databases, keeps only the
 * fields whose original name is not among those names, and refills the list. Names are grouped
 * ignoring case, and a name is dropped only when the field query helper finds no item with that
 * name outside the excluded IDs. Nothing changes when the configuration lists no excluded fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Sitecore.Data;
using Sitecore.ContentSearch.Utilities;
using FieldInformation = Aldevel.AbstractLayer.FieldManagement.FieldInformation;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
    /// <summary>
    ///     Removes the field ids that should not be indexed. Ex.: the state fields are causes a really long load time and
    ///     most of
    ///     the time should not be searched. If they are required they can be replaced by the Name or InternalName since
    ///     index
    ///     build has a problem with such big queries.
    /// </summary>
    public class ExcludeFieldsFromConfigProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IFieldQueryHelper m_FieldQueryHelper;

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcludeFieldsFromConfigProcessor"/> class.
        /// </summary>
        public ExcludeFieldsFromConfigProcessor()
            : this(new FieldQueryHelper())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="ExcludeFieldsFromConfigProcessor"/> class.
        /// </summary>
        /// <param name="p_FieldQueryHelper">The filed query helper.</param>
        public ExcludeFieldsFromConfigProcessor([NotNull] IFieldQueryHelper p_FieldQueryHelper)
        {
            Precondition.NotNull(p_FieldQueryHelper, () => p_FieldQueryHelper);

            m_FieldQueryHelper = p_FieldQueryHelper;
        }

        /// <summary>
        /// Processes the specified <paramref name="p_Args"/>.
        /// </summary>
        /// <param name="p_Args">The args.</param>
        public void Process([NotNull] AldevelIndexingGetFieldsArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);
            // DocumentOptions is checked before use because both HasExcludedFields and
            // ExcludedFields are read from it.
            Precondition.NotNull(p_Args.IndexConfiguration.DocumentOptions, "p_Args.IndexConfiguration.DocumentOptions");

            if (p_Args.IndexConfiguration.DocumentOptions.HasExcludedFields)
            {
                // The list is copied to an array first because it is cleared below while the lazy
                // remaining-fields sequence has not yet been enumerated; without the copy, that
                // sequence would read the emptied list.
                IEnumerable<FieldInformation> allFields = p_Args.Fields.ToArray();
                IEnumerable<string> excludedFieldNames = GetExcludedFieldNames(p_Args.IndexConfiguration.DocumentOptions.ExcludedFields, p_Args.IndexDatabases);
                IEnumerable<FieldInformation> remainingFields = GetRemainingFields(allFields, excludedFieldNames);

                p_Args.Fields.Clear();

                remainingFields.ForEach<FieldInformation>(p_Args.Fields.Add);
            }

            s_Logger.TraceExiting("Process");
        }

        private IEnumerable<FieldInformation> GetRemainingFields(IEnumerable<FieldInformation> p_AllFields, IEnumerable<string> p_ExcludedFieldNames)
        {
            foreach (FieldInformation field in p_AllFields)
            {
                // The excluded names arrive as the case-insensitive HashSet built in
                // GetExcludedFieldNames, and Contains uses that set's comparer, so a field named
                // "State" matches an excluded name "state".
                if (!p_ExcludedFieldNames.Contains(field.OriginalFieldName))
                {
                    yield return field;
                }
            }
        }

        private IEnumerable<string> GetExcludedFieldNames(IEnumerable<string> p_ExcludedFieldIds, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
        {
            s_Logger.TraceEntering("GetExcludedFieldNames");
            HashSet<string> fieldNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            Dictionary<string, List<ID>> excludedFieldsByName = new Dictionary<string, List<ID>>(StringComparer.OrdinalIgnoreCase);

            foreach (string excludedFieldId in p_ExcludedFieldIds)
            {
                // Each ID is looked up in every valid database. Missing items and items that fail
                // the template check are skipped, and an item found in several databases adds its
                // ID once per database.
                p_IndexDatabases
                    .Where(database => database.IsDatabaseValid())
                    .Select(database => database.GetItem(excludedFieldId))
                    .Where(item => IsItemATemplateField(item))
                    .ForEach(fieldItem => AddField(excludedFieldsByName, fieldItem));
            }

            // Example: the excluded IDs resolve only to item A named "State". If the query also
            // finds item B named "State", that name is kept and both fields stay indexed.
            foreach (KeyValuePair<string, List<ID>> pair in excludedFieldsByName)
            {
                if (ShouldExcludeField(pair.Key, pair.Value, p_IndexDatabases))
                {
                    fieldNames.Add(pair.Key);
                }
            }

            s_Logger.TraceExiting("GetExcludedFieldNames");
            return fieldNames;
        }

        private void AddField(Dictionary<string, List<ID>> p_Dictionary, IItem p_FieldItem)
        {
            // Keys are compared ignoring case, so items named "Title" and "title" share one list
            // of IDs.
            if (!p_Dictionary.ContainsKey(p_FieldItem.Name))
            {
                p_Dictionary[p_FieldItem.Name] = new List<ID>();
            }

            p_Dictionary[p_FieldItem.Name].Add(p_FieldItem.ID);
        }

        private bool IsItemATemplateField(IItem p_Item)
        {
            // An item counts as a template field only when its TemplateID equals this fixed ID,
            // compared ignoring case; a null item fails without a log entry.
            bool isFieldItemATemplate = (p_Item != null) && StringUtilities.EqualsIgnoreCase(p_Item.TemplateID, "455A3E98-A627-4B40-8035-E683A0331AC7");

            if (!isFieldItemATemplate && p_Item != null)
            {
                s_Logger.Debug("{0} (template ID={1}) is not a template field and won't be excluded.", p_Item.Name, p_Item.TemplateID);
            }

            return isFieldItemATemplate;
        }

        private bool ShouldExcludeField(string p_FieldName, List<ID> p_ExcludedFieldIds, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
        {
            s_Logger.TraceEntering("ShouldExcludeField");

            // Starts at true, so a name for which the query finds no items is still excluded. The
            // first result whose ID is not in the excluded list sets it to false and ends the
            // loop.
            bool shouldIgnoreField = true;

            foreach (IItem result in m_FieldQueryHelper.QueryByFieldName(p_FieldName, p_IndexDatabases))
            {
                if (!p_ExcludedFieldIds.Contains(result.ID))
                {
                    s_Logger.Debug("A field '{0}' with the same name exists but is not excluded, {1} won't be excluded.", result.ID, p_FieldName);
                    shouldIgnoreField = false;
                    break;
                }
            }

            s_Logger.TraceExiting("ShouldExcludeField");
            return shouldIgnoreField;
        }
    }
}
