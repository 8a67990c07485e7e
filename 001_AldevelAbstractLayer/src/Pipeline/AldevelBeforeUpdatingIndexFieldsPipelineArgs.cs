using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Pipelines;
using JetBrains.Annotations;
using NotNullAttribute = JetBrains.Annotations.NotNullAttribute;

namespace Aldevel.AbstractLayer.Pipeline
{
    /// <summary>
    /// The aldevel before updating index fields pipeline arguments.
    /// </summary>
    public class AldevelBeforeUpdatingIndexFieldsPipelineArgs : AbstractAldevelPipelineArgs
    {
        private const string PIPELINE_NAME = "aldevelBeforeUpdatingIndexFields";

        /// <summary>
        /// Initializes a new instance of the <see cref="AldevelBeforeUpdatingIndexFieldsPipelineArgs"/> class.
        /// </summary>
        /// <param name="p_IndexName">Name of the index.</param>
        /// <param name="p_Fields">The fields.</param>
        public AldevelBeforeUpdatingIndexFieldsPipelineArgs([NotNull] string p_IndexName, [NotNull] IEnumerable<FieldConfig> p_Fields)
        {
            // An empty index name is rejected, not only a null one.
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
            Precondition.NotNull(p_Fields, () => p_Fields);

            Fields = p_Fields;
            IndexName = p_IndexName;
            // These properties are sealed overrides, so the values set here cannot be redirected
            // by a subclass while it is being constructed.
            IsValid = true;
            // The pipeline is always run under this fixed name.
            PipelineName = PIPELINE_NAME;
        }

        /// <summary>
        /// Gets the fields.
        /// </summary>
        /// <value>The fields.</value>
        [NotNull]
        public IEnumerable<FieldConfig> Fields { get; private set; }

        /// <summary>
        /// Gets the name of the index.
        /// </summary>
        /// <value>The name of the index.</value>
        [NotNull]
        public string IndexName { get; private set; }

        /// <summary>
        /// <see cref="AbstractPipelineArgs.IsValid" />
        /// </summary>
        public sealed override bool IsValid { get; set; }

        /// <summary>
        /// <see cref="AbstractPipelineArgs.PipelineName" />
        /// </summary>
        public sealed override string PipelineName { get; protected set; }
    }
}
