using System.Linq;
using System.Reflection;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.AbstractLayer.Pipeline;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Sitecore.ContentSearch.Utilities;

namespace Aldevel.AbstractLayer.Processors.Indexing.Fields
{
    /// <summary>
    /// Add the AldevelSpecialFields to the index.
    /// </summary>
    public class AddSpecialFieldsProcessor : IProcessor<AldevelIndexingGetFieldsArgs>
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly IFieldFetcher m_SitecoreSpecialFieldFetcher;
        private readonly IFieldFetcher m_AldevelSpecialFieldFetcher;

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSpecialFieldsProcessor"/> class.
        /// </summary>
        public AddSpecialFieldsProcessor()
            : this(new SitecoreSpecialFieldsFetcher(), new AldevelSpecialFieldsFetcher())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AddSpecialFieldsProcessor"/> class.
        /// </summary>
        /// <param name="p_SitecoreSpecialFieldFetcher">The sitecore special field fetcher.</param>
        /// <param name="p_AldevelSpecialFieldFetcher">The aldevel special field fetcher.</param>
        internal AddSpecialFieldsProcessor([NotNull] IFieldFetcher p_SitecoreSpecialFieldFetcher, [NotNull] IFieldFetcher p_AldevelSpecialFieldFetcher)
        {
            // Both fetchers are required; Process reads from each on every call.
            Precondition.NotNull(p_SitecoreSpecialFieldFetcher, () => p_SitecoreSpecialFieldFetcher);
            Precondition.NotNull(p_AldevelSpecialFieldFetcher, () => p_AldevelSpecialFieldFetcher);

            m_SitecoreSpecialFieldFetcher = p_SitecoreSpecialFieldFetcher;
            m_AldevelSpecialFieldFetcher = p_AldevelSpecialFieldFetcher;
        }

        /// <summary>
        /// Processes the specified <paramref name="p_Args"/>.
        /// </summary>
        /// <param name="p_Args">The args.</param>
        public void Process([NotNull] AldevelIndexingGetFieldsArgs p_Args)
        {
            s_Logger.TraceEntering("Process");

            Precondition.NotNull(p_Args, () => p_Args);

            // Union removes duplicates using FieldInformation's equality, so a field listed by
            // both fetchers is added once. Sitecore special fields come first, then the Aldevel
            // fields not already listed. Duplicates already in p_Args.Fields are not checked.
            m_SitecoreSpecialFieldFetcher.ListFieldInformation().Union(m_AldevelSpecialFieldFetcher.ListFieldInformation())
                .ForEach<FieldInformation>(p_Args.Fields.Add);

            s_Logger.TraceExiting("Process");
        }
    }
}
