/*
 * Handler that receives elements plus an operation over List<T> chunks, with BatchSize settable on
 * the instance.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Collections
{
    public interface IBufferedBatchHandler<T>
    {
        int BatchSize { get; set; }
        void HandleElements(IEnumerable<T> p_Elements, System.Action<List<T>> p_Operation);
    }
}
