/*
 * Adds one field entry per field of the templates chosen for an index. Process passes the index
 * configuration, databases and name to a nested templates pipeline run through the injected
 * handler. It then turns each field of the collected templates into a FieldInformation and appends
 * it to the shared args list. A failure in the nested pipeline is logged and does not stop this
 * step, so the fields added come from whatever templates the args hold afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Templates;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
    /// <summary>
    /// Add the fields from the templates to the index.
    /// </summary>
    public class AddTemplateFieldsProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Runs the nested templates pipeline; the parameterless constructor builds one around a
        /// new PipelineRunner, while the other constructor lets a different handler be supplied.
        /// </summary>
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddTemplateFieldsProcessor"/> class.
        /// </summary>
        public AddTemplateFieldsProcessor()
            : this(new PipelineRunnerHandler(new PipelineRunner()))
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddTemplateFieldsProcessor"/> class.
        /// </summary>
        /// <param name="p_PipelineRunnerHandler">The pipeline runner handler.</param>
        public AddTemplateFieldsProcessor([NotNull] IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        /// <summary>
        /// Processes the specified <paramref name="p_Args"/>.
        /// </summary>
        /// <param name="p_Args">The args.</param>
        public void Process([NotNull] AldevelIndexingGetFieldsArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            IEnumerable<ITemplate> templates = GetTemplates(p_Args.IndexConfiguration, p_Args.IndexDatabases, p_Args.IndexName);

            // GetTemplateFields is lazy, so the templates are walked here as ForEach pulls items.
            // Fields with the same name in several templates are each added, with no duplicate
            // check.
            GetTemplateFields(templates).ForEach<FieldInformation>(p_Args.Fields.Add);

            s_Logger.TraceExiting("Process");
        }

        private IEnumerable<ITemplate> GetTemplates(AldevelIndexConfiguration p_IndexConfiguration, IEnumerable<IDatabaseWrapper> p_IndexDatabases, string p_IndexName)
        {
            AldevelIndexingGetTemplatesArgs templatesArgs = new AldevelIndexingGetTemplatesArgs(p_IndexConfiguration, p_IndexDatabases, p_IndexName);

            // Any exception from the nested pipeline is caught and logged as a warning rather than
            // rethrown, so indexing goes on; the templates returned are those the args held when
            // the error occurred.
            try
            {
                m_PipelineRunnerHandler.RunPipeline(templatesArgs);
            }
            catch (Exception ex)
            {
                s_Logger.Warn(String.Format("An error occurred while trying to run the pipeline \"{0}\".", templatesArgs.PipelineName), ex);
            }

            return templatesArgs.Templates;
        }

        private IEnumerable<FieldInformation> GetTemplateFields(IEnumerable<ITemplate> p_Templates)
        {
            foreach (ITemplate template in p_Templates)
            {
                // Each template field yields its name and type unchanged; a template with no
                // fields yields nothing.
                foreach (ITemplateField fieldItem in template.GetFields(false))
                {
                    yield return new FieldInformation(fieldItem.Name, fieldItem.Type);
                }
            }
        }
    }
}
