using System;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Utils.ConditionalExecution
{
  /// <summary>
  /// Cache executor allowing to cache the result of a function execution.
  /// </summary>
  /// <typeparam name="TOutput">The type of the output.</typeparam>
  /// <seealso cref="ICachedExecutor{TOutput}" />
  internal class CachedExecutor<TOutput> : ICachedExecutor<TOutput>
  {
    /// <summary>
    /// Runs the function when the tracker allows it, otherwise returns the last result; not
    /// synchronized.
    /// </summary>
    private readonly IOccurrenceTracker m_OccurrenceTracker;
    private TOutput m_CachedResult;
    private bool m_Cached;

    /// <summary>
    /// Initializes a new instance of the <see cref="CachedExecutor{T}"/> class.
    /// </summary>
    /// <param name="p_OccurrenceTracker">The occurrence tracker which will determine whether to execute the provided function or not.</param>
    public CachedExecutor(IOccurrenceTracker p_OccurrenceTracker)
    {
      Precondition.NotNull(p_OccurrenceTracker, "p_OccurrenceTracker");
      m_Cached = false;
      m_OccurrenceTracker = p_OccurrenceTracker;
    }

    /// <summary>
    /// Executes the specified function. If the occurrence tracker doesn't allow execution, it will return the latest result.
    /// </summary>
    /// <param name="p_FunctionToExecute">The function to execute.</param>
    /// <returns>
    /// The result of the function
    /// </returns>
    public TOutput Execute(Func<TOutput> p_FunctionToExecute)
    {
      // The cached flag forces a first run even when the tracker has already used its occurrence
      // elsewhere.
      if (m_OccurrenceTracker.ShouldOccur() || !m_Cached)
      {
        // If the function throws, the previous cached result and flag are left unchanged.
        m_CachedResult = p_FunctionToExecute();
        m_Cached = true;
      }
      return m_CachedResult;
    }

    /// <summary>
    /// Resets the result cache.
    /// </summary>
    public void ClearCache()
    {
      // The tracker is reset too, so the next Execute runs right away.
      m_OccurrenceTracker.Reset();
      m_CachedResult = default(TOutput);
      m_Cached       = false;
    }
  }
}
