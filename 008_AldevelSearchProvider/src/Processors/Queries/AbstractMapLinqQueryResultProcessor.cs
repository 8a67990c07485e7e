using Aldevel.Framework;
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using CNL = Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.Queries
{
  /// <summary>
  /// Class hijacking the query linq result mapping process to allow custom mapping of Aldevel metadata values.
  /// </summary>
  public abstract class AbstractMapLinqQueryResultProcessor<T> : IProcessor<AldevelMapLinqQueryResultArgs>
  {
    #region Public said methods

    /// <summary>
    /// Processes the query linq result pipeline arguments.
    /// </summary>
    /// <param name="p_Args">The query linq result pipeline arguments.</param>
    public virtual void Process(AldevelMapLinqQueryResultArgs p_Args)
    {
      CNL.Precondition.NotNull(p_Args, () => p_Args);

      // Results of any other type, including null, pass through untouched, so subclasses only ever
      // see a correctly typed value.
      if (p_Args.Result is T)
      {
        OnProcess((T)p_Args.Result, p_Args);
      }
    }

    #endregion

    #region Overridable members

    /// <summary>
    /// Processes the result once it is known to be of the expected type.
    /// </summary>
    /// <param name="p_TypedResult">The linq result.</param>
    /// <param name="p_Args">The query linq result pipeline arguments.</param>
    protected abstract void OnProcess(T p_TypedResult, AldevelMapLinqQueryResultArgs p_Args);

    #endregion
  }
}
