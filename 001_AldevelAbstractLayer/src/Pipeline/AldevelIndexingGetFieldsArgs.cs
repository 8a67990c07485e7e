#region

using System.Collections.Generic;
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Pipelines;
using JetBrains.Annotations;
using PureAttribute = System.Diagnostics.Contracts.PureAttribute;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;
using Sitecore.ContentSearch;

#endregion

namespace Aldevel.AbstractLayer.Pipeline
{
    /// <summary>
    /// Contains the arguments that would be given to the "aldevelIndexingGetFields" pipeline.
    /// </summary>
    public class AldevelIndexingGetFieldsArgs : AbstractAldevelPipelineArgs
    {
        /// <summary>
        /// The analytics flag decides which of these two pipeline names is run, so each kind of
        /// index gets its own processor list.
        /// </summary>
        public const string STANDARD_PIPELINE_NAME = "aldevelIndexingGetFields";
        public const string ANALYTICS_PIPELINE_NAME = "aldevelAnalyticsIndexingGetFields";

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AldevelIndexingGetFieldsArgs"/> class.
        /// </summary>
        /// <param name="p_IndexConfiguration">The index configuration.</param>
        /// <param name="p_IndexDatabases">The databases.</param>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <param name="p_IncludeExternalFields">if set to <c>true</c> [p_include external fields].</param>
        /// <param name="p_IsAnalyticsIndex">if set to <c>true</c>, the index is an analytics index.</param>
        public AldevelIndexingGetFieldsArgs([NotNull] AldevelIndexConfiguration p_IndexConfiguration, [NotNull] IEnumerable<IDatabaseWrapper> p_IndexDatabases, [NotNull] string p_IndexName, bool p_IncludeExternalFields, bool p_IsAnalyticsIndex)
        {
            // All three are read by the field processors without further null checks, except
            // DocumentOptions.
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);
            // An empty index name is rejected, not only a null one; the name is passed on to the
            // template pipeline.
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);

            // Only this flag decides the pipeline name; the configuration plays no part.
            this.PipelineName = p_IsAnalyticsIndex ? ANALYTICS_PIPELINE_NAME : STANDARD_PIPELINE_NAME;
            this.IsValid = true;
            this.IndexConfiguration = p_IndexConfiguration;
            this.IndexDatabases = p_IndexDatabases;
            this.IndexName = p_IndexName;
            // This flag alone controls whether external fields are added. It is separate from
            // IndexAldevelFields in the configuration.
            this.IncludeExternalFields = p_IncludeExternalFields;
            this.IsAnalyticsIndex = p_IsAnalyticsIndex;
            // Starts empty. Processors append to this one list in pipeline order, and the include
            // and exclude steps modify it in place. Duplicates are kept unless a step removes
            // them.
            this.Fields = new List<FieldInformation>();
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// <see cref="AbstractPipelineArgs.IsValid" />
        /// </summary>
        public sealed override bool IsValid { get; set; }

        /// <summary>
        /// <see cref="AbstractPipelineArgs.PipelineName" />
        /// </summary>
        public override string PipelineName { get; protected set; }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the fields to be indexed
        /// </summary>
        [NotNull]
        public IList<FieldInformation> Fields { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the indexer should index the external fields defined in the
        /// <see cref="IFieldMapFetcher">field maps</see>.
        /// </summary>
        [Pure]
        public bool IncludeExternalFields { get; private set; }

        /// <summary>
        /// Gets the index configuration.
        /// </summary>
        /// <value>The index configuration.</value>
        [NotNull]
        public AldevelIndexConfiguration IndexConfiguration { get; private set; }

        /// <summary>
        /// Gets the index databases.
        /// </summary>
        /// <value>The index databases.</value>
        [NotNull]
        public IEnumerable<IDatabaseWrapper> IndexDatabases { get; private set; }

        /// <summary>
        /// Gets the name of the index.
        /// </summary>
        /// <value>The name of the index.</value>
        [NotNull]
        public string IndexName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is an analytics index.
        /// </summary>
        /// <value><c>true</c> if this instance is an analytics index; otherwise, <c>false</c>.</value>
        [Pure]
        public bool IsAnalyticsIndex { get; private set; }

        #endregion
    }
}
