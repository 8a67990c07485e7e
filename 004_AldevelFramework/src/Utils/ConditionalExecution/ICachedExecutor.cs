/*
 * Internal executor that takes a function and returns its output, with ClearCache to discard any
 * stored result.
 */
using System;

namespace Aldevel.Framework.Utils.ConditionalExecution
{
  internal interface ICachedExecutor<TOutput>
  {
    TOutput Execute(Func<TOutput> p_FunctionToExecute);

    void ClearCache();
  }
}
