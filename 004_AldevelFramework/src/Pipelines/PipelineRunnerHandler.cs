using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;
using Sitecore.Pipelines;

namespace Aldevel.Framework.Pipelines
{
	/// <summary>
	/// Handles pipelines through the Sitecore pipeline runner.
	/// </summary>
	/// <seealso cref="IPipelineRunnerHandler" />
	public class PipelineRunnerHandler : IPipelineRunnerHandler
	{

		/// <summary>
		/// The logger
		/// </summary>
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// The Sitecore pipeline runner
		/// </summary>
		private readonly IPipelineRunner m_SitecorePipelineRunner;
		/// <summary>
		/// The ad hoc pipeline runner
		/// </summary>
		private readonly IAdHocPipelineRunner m_AdHocPipelineRunner;

		/// <summary>
		/// Initializes a new instance of the <see cref="PipelineRunnerHandler"/> class.
		/// </summary>
		public PipelineRunnerHandler() : this(new PipelineRunner(), new AdHocPipelineRunner())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PipelineRunnerHandler"/> class.
		/// </summary>
		/// <param name="p_PipelineRunner">The pipeline runner.</param>
		public PipelineRunnerHandler(IPipelineRunner p_PipelineRunner) : this(p_PipelineRunner, new AdHocPipelineRunner())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="PipelineRunnerHandler"/> class.
		/// </summary>
		/// <param name="p_SitecorePipelineRunner">The pipeline runner.</param>
		internal PipelineRunnerHandler(IPipelineRunner p_SitecorePipelineRunner, IAdHocPipelineRunner p_AdHocPipelineRunner)
		{
			// Both runners are checked once here, so the RunPipeline overloads use them without
			// further null checks.
			Precondition.NotNull(p_SitecorePipelineRunner, () => p_SitecorePipelineRunner);
			Precondition.NotNull(p_AdHocPipelineRunner, () => p_AdHocPipelineRunner);
			m_SitecorePipelineRunner = p_SitecorePipelineRunner;
			m_AdHocPipelineRunner = p_AdHocPipelineRunner;
		}

		/// <summary>
		/// Runs the pipeline with the pipeline name specified in the ALDEVEL specific <see cref="PipelineArgs"/> interface.
		/// </summary>
		/// <param name="p_Args">The arguments.</param>
		/// <exception cref="System.ArgumentNullException">p_Args</exception>
		public void RunPipeline(PipelineArgs p_Args)
		{
			Precondition.NotNull(p_Args, () => p_Args);

			// A null name means GetPipelineName has already logged an error, and the call then
			// returns without running anything or throwing.
			var pipelineName = GetPipelineName(p_Args);
			if (pipelineName != null)
			{
				m_SitecorePipelineRunner.Run(pipelineName, p_Args);
			}
		}

		/// <summary>
		/// Runs the pipeline with the pipeline name specified in the ALDEVEL specific <see cref="PipelineArgs" /> interface.
		/// </summary>
		/// <param name="p_Args">The arguments.</param>
		/// <param name="p_PipelineName">Name of the pipeline.</param>
		/// <exception cref="System.ArgumentNullException">p_Args or p_PipelineName</exception>
		public void RunPipeline(PipelineArgs p_Args, string p_PipelineName)
		{
			Precondition.NotNull(p_Args, () => p_Args);
			// Only null is rejected here, while the ad hoc overload checks its name with NotEmpty.
			Precondition.NotNull(p_PipelineName, () => p_PipelineName);
			m_SitecorePipelineRunner.Run(p_PipelineName, p_Args);
		}

		/// <summary>
		/// Runs the pipeline.
		/// </summary>
		/// <typeparam name="T">The type of the <see cref="PipelineArgs"/> that will be passed to the processors.</typeparam>
		/// <param name="p_Args">The arguments.</param>
		/// <param name="p_PipelineName">Name of the pipeline.</param>
		/// <param name="p_Processors">The processors.</param>
		/// <exception cref="System.ArgumentNullException">p_Args or p_PipelineName or p_Processors</exception>
		public void RunPipeline<T>(T p_Args, string p_PipelineName, IEnumerable<IProcessor<T>> p_Processors) where T : PipelineArgs
		{
			Precondition.NotNull(p_Args, () => p_Args);
			Precondition.NotEmpty(p_PipelineName, () => p_PipelineName);
			Precondition.NotNull(p_Processors, () => p_Processors);
			// The processors are passed in directly rather than taken from a pipeline configured
			// in Sitecore, and the name goes to the ad hoc runner with them.
			m_AdHocPipelineRunner.Run(p_Args, p_PipelineName, p_Processors);
		}

		/// <summary>
		/// Gets the pipeline name from the <see cref="PipelineArgs"/>.
		/// </summary>
		/// <param name="p_Args">The arguments.</param>
		/// <returns></returns>
		public static string GetPipelineName(PipelineArgs p_Args)
		{
			Precondition.NotNull(p_Args, () => p_Args);

			// This check comes first, so args implementing IAldevelPipelineArgs always use their
			// own PipelineName. That name may itself be null, and it is then returned without
			// logging.
			if (p_Args is IAldevelPipelineArgs)
			{
				return ((IAldevelPipelineArgs)p_Args).PipelineName;
			}
			// Inbound index filter args from Sitecore.ContentSearch get a fixed pipeline name,
			// which must match the configured pipeline.
			if (p_Args is InboundIndexFilterArgs)
			{
				return "indexing.filterIndex.inbound";
			}
			// Unknown args types are logged and yield null instead of an exception.
			s_Logger.Error("No pipeline name found for arguments {0}", p_Args);
			return null;
		}
	}
}
