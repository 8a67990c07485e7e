using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
    /// <summary>
    /// Gets the external templates.
    /// </summary>
    public class AddExternalFieldsProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IFieldFetcherFactory m_ExternalFieldFetcherFactory;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddExternalFieldsProcessor"/> class.
        /// </summary>
        public AddExternalFieldsProcessor()
            : this(new FieldFetcherFactory())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddExternalFieldsProcessor"/> class.
        /// </summary>
        /// <param name="p_FieldFetcherFactory">The field factory.</param>
        public AddExternalFieldsProcessor([NotNull] IFieldFetcherFactory p_FieldFetcherFactory)
        {
            // The factory is required up front because every Process call that includes external
            // fields goes through it.
            Precondition.NotNull(p_FieldFetcherFactory, () => p_FieldFetcherFactory);

            m_ExternalFieldFetcherFactory = p_FieldFetcherFactory;
        }

        /// <summary>
        /// Processes the specified <paramref name="p_Args"/>.
        /// </summary>
        /// <param name="p_Args">The args.</param>
        public void Process([NotNull] AldevelIndexingGetFieldsArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            // External fields are collected only when the caller asks for them when building the
            // args, not based on the index configuration.
            if (p_Args.IncludeExternalFields)
            {
                // The field map must implement IAldevelFieldMap; any other map type makes this
                // cast throw an InvalidCastException and stops the step. A fetcher is created for
                // each call, from the map configured for this index.
                m_ExternalFieldFetcherFactory.CreateExternalFieldFetcher((IAldevelFieldMap)p_Args.IndexConfiguration.FieldMap)
                    .ListFieldInformation()
                    .ForEach(p_Args.Fields.Add);
            }

            s_Logger.TraceExiting("Process");
        }
    }
}
