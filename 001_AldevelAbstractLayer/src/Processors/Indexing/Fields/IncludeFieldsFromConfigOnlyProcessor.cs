/*
 * When included field IDs are configured, adds a field entry for each ID that resolves to an item
 * and aborts the pipeline so later processors do not change the list. Fields already added by
 * earlier processors are not removed. When no included fields are configured, this step does
 * nothing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
    /// <summary>
    ///     When the configuration lists included fields, adds only those fields to the index and stops the pipeline.
    /// </summary>
    public class IncludeFieldsFromConfigOnlyProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Processes the specified <paramref name="p_Args"/>.
        /// </summary>
        /// <param name="p_Args">The args.</param>
        public void Process([NotNull] AldevelIndexingGetFieldsArgs p_Args)
        {
            s_Logger.TraceEntering("Process");
            Precondition.NotNull(p_Args, () => p_Args);
            Precondition.NotNull(p_Args.IndexConfiguration.DocumentOptions, "p_Args.IndexConfiguration.DocumentOptions");

            IDocumentBuilderOptions indexConfigDocumentOptions = p_Args.IndexConfiguration.DocumentOptions;

            if (indexConfigDocumentOptions.HasIncludedFields)
            {
                // Get the field name from the ids
                IEnumerable<FieldInformation> includedFields = GetFields(indexConfigDocumentOptions.IncludedFields, p_Args.IndexDatabases);

                // GetFields is lazy, so the database lookups happen here as the items are added.
                includedFields.ForEach<FieldInformation>(p_Args.Fields.Add);

                // Aborting only in this branch means that, without included fields, the remaining
                // processors build the list as usual.
                p_Args.AbortPipeline();
            }

            s_Logger.TraceExiting("Process");
        }

        private IEnumerable<FieldInformation> GetFields(IEnumerable<string> p_FieldIds, IEnumerable<IDatabaseWrapper> p_IndexDatabases)
        {
            foreach (string fieldId in p_FieldIds)
            {
                // Databases are tried in the given order, and the first valid one holding the item
                // wins. The break skips the rest, so a field present in two databases is added
                // once, and an ID found nowhere adds nothing.
                foreach (IDatabaseWrapper database in p_IndexDatabases)
                {
                    if (database.IsDatabaseValid())
                    {
                        IItem item = database.GetItem(fieldId);

                        if (item != null)
                        {
                            // A missing type value becomes an empty string, so FieldInformation
                            // never gets a null type here.
                            string fieldType = item.GetFieldValue(TemplateFieldIDs.Type) ?? String.Empty;

                            yield return new FieldInformation(item.Name, fieldType);

                            break;
                        }
                    }
                }
            }
        }
    }
}
