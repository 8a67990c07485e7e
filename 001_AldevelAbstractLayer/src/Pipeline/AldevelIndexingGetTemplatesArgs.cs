using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Templates;

namespace Aldevel.AbstractLayer.Pipeline
{
	/// <summary>
	/// Argument object for the "aldevelIndexingGetTemplates" pipeline; processors read the index
	/// configuration, databases and name, and add to Templates.
	/// </summary>
	public class AldevelIndexingGetTemplatesArgs : AbstractAldevelPipelineArgs
	{
		#region Constants

		private const string PIPELINE_NAME = "aldevelIndexingGetTemplates";

		#endregion

		#region Properties

		/// <summary>
		/// Starts true; a processor can set it to false so later processors skip their work.
		/// </summary>
		public override bool IsValid { get; set; }

		public override string PipelineName { get; protected set; }

	    public AldevelIndexConfiguration IndexConfiguration { get; private set; }

        public IEnumerable<IDatabaseWrapper> IndexDatabases { get; private set; }

        public string IndexName { get; private set; }

        /// <summary>
        /// Starts as an empty list, so processors add templates to it without checking for null.
        /// </summary>
        public IList<ITemplate> Templates { get; private set; }

		#endregion

		#region Constructors

		/// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_IndexConfiguration"/> is null</exception>
		/// <exception cref="T:System.ArgumentNullException">Parameter <paramref name="p_IndexDatabases"/> is null</exception>
        /// <exception cref="T:System.ArgumentException">Parameter <paramref name="p_IndexName"/> is null or empty</exception>
        public AldevelIndexingGetTemplatesArgs(AldevelIndexConfiguration p_IndexConfiguration, IEnumerable<IDatabaseWrapper> p_IndexDatabases, string p_IndexName)
		{
            // All three inputs are checked before any property is set, so a failed check leaves no
            // half-built object.
            Precondition.NotNull(p_IndexConfiguration, () => p_IndexConfiguration);
            Precondition.NotNull(p_IndexDatabases, () => p_IndexDatabases);
            Precondition.NotEmpty(p_IndexName, () => p_IndexName);
			PipelineName = PIPELINE_NAME;
			IsValid = true;
            IndexConfiguration = p_IndexConfiguration;
            IndexDatabases = p_IndexDatabases;
            IndexName = p_IndexName;
            // The list is created here rather than passed in, so each pipeline run collects
            // templates into its own list.
            Templates = new List<ITemplate>();
		}

		#endregion
	}
}
