/*
 * Base class for Aldevel inbound filter processors. Each instance holds its own lists of index
 * names to exclude or include. ShouldExecute turns those lists and the args into a yes or no, and
 * subclasses call it from Process before doing any filtering work.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Pipelines;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchProvider.InboundFilters
{
  public abstract class AbstractAldevelInboundFilterProcessor : IProcessor<AldevelInboundFilterPipelineArgs>
  {
    #region Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    #endregion Fields

    #region Properties

    public List<string> ExcludedIndexNames { get; private set; }
    public List<string> IncludedIndexNames { get; private set; }

    #endregion Properties

    public AbstractAldevelInboundFilterProcessor()
    {
      ExcludedIndexNames = new List<string>();
      IncludedIndexNames = new List<string>();
    }

    #region Methods

    public abstract void Process(AldevelInboundFilterPipelineArgs p_Args);

    /// <summary>
    /// Returns false when the item is already excluded. A non-empty exclude list takes precedence,
    /// and the include list is then ignored. Otherwise an empty include list matches every index.
    /// Names compare case-insensitively, so with no exclusions, included {"web"} and index "WEB",
    /// the result is true.
    /// </summary>
    protected bool ShouldExecute(AldevelInboundFilterPipelineArgs p_Args)
    {
      s_Logger.TraceEntering("ShouldExecute");

      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_Args.Index, () => p_Args.Index);

      bool shouldExecute = false;

      if (!p_Args.IsExcluded)
      {
        if (!ExcludedIndexNames.Any())
        {
          if (!IncludedIndexNames.Any() || IncludedIndexNames.Any(name => name.EqualsIgnoreCase(p_Args.Index.Name)))
          {
            shouldExecute = true;
          }
        }
        else if (!ExcludedIndexNames.Any(name => name.EqualsIgnoreCase(p_Args.Index.Name)))
        {
          shouldExecute = true;
        }
      }

      s_Logger.TraceExiting("ShouldExecute");

      return shouldExecute;
    }

    #endregion Methods
  }
}
