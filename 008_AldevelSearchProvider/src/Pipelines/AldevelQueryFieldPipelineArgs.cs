/*
 * Carries the arguments for the pipeline named aldevelQueryFieldPipeline: the index configuration,
 * the types being searched, and a list of field names that pipeline steps can fill. The
 * constructor leaves the arguments valid, with an empty field list and ReturnAllFields set to
 * false. The single-type constructor and the SearchType property are kept only as Obsolete bridges
 * to SearchTypes.
 */
namespace Aldevel.SearchProvider.Pipelines
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using Aldevel.Framework.CNL;
	using Aldevel.Framework.Log;
	using Aldevel.Framework.Pipelines;
	using Sitecore.ContentSearch;

	public class AldevelQueryFieldPipelineArgs : AbstractAldevelPipelineArgs
	{
		public ProviderIndexConfiguration Configuration { get; private set; }
		public IList<string> FieldNames { get; private set; }

		public sealed override string PipelineName { get; protected set; }
		public bool ReturnAllFields { get; set; }

		[Obsolete("Use the \"SearchTypes\" property instead.")]
		public Type SearchType
		{
			get
			{
				// FirstOrDefault returns null when SearchTypes is empty, so callers get null both
				// when there are no types and when the sequence itself is null.
				if (SearchTypes == null)
				{
					return null;
				}

				return SearchTypes.FirstOrDefault();
			}
		}

		public IEnumerable<Type> SearchTypes { get; private set; }

		public sealed override bool IsValid { get; set; }

		[Obsolete("Use the other constructor instead.")]
		public AldevelQueryFieldPipelineArgs(ProviderIndexConfiguration p_Configuration, Type p_SearchType)
			: this(p_Configuration, new[]
			{
				p_SearchType
			})
		{
		}

		public AldevelQueryFieldPipelineArgs(ProviderIndexConfiguration p_Configuration, IEnumerable<Type> p_SearchTypes)
		{
			s_Logger.TraceEntering("AldevelQueryFieldPipelineArgs(ProviderIndexConfiguration, IEnumerable<Type>)");

			Precondition.NotNull(p_Configuration, () => p_Configuration);
			Precondition.NotNull(p_SearchTypes, () => p_SearchTypes);

			Configuration = p_Configuration;
			// The setter is private, but the list itself can be changed, so pipeline steps add
			// names to this list instead of replacing it.
			FieldNames = new List<string>();
			IsValid = true;
			PipelineName = PIPELINE_NAME;
			ReturnAllFields = false;
			// The sequence is stored as given. If the caller passes a deferred query, it is
			// enumerated again on each read of SearchType.
			SearchTypes = p_SearchTypes;

			s_Logger.TraceExiting("AldevelQueryFieldPipelineArgs(ProviderIndexConfiguration, IEnumerable<Type>)");
		}

		private const string PIPELINE_NAME = "aldevelQueryFieldPipeline";

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
	}
}
