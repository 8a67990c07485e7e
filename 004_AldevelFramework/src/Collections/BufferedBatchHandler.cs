/*
 * Splits a sequence of elements into lists of at most BatchSize items and passes each list to a
 * caller-supplied operation. HandleElements fills an internal buffer and flushes it each time it
 * reaches the batch size. It also flushes any remainder at the end, so no element stays buffered
 * between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Collections
{
  public class BufferedBatchHandler<T> : IBufferedBatchHandler<T>
  {
    private const string BATCH_SIZE_PRECONDITION_MESSAGE = "The batch size must be greater than 0.";

    private int m_BatchSize;
    private List<T> m_Buffer;

    public int BatchSize
    {
      get
      {
        return m_BatchSize;
      }
      set
      {
        Precondition.IsTrue(value > 0, BATCH_SIZE_PRECONDITION_MESSAGE);
        
        m_BatchSize = value;
      }
    }

    public BufferedBatchHandler()
      : this(1)
    {
    }

    public BufferedBatchHandler(int p_InitialBatchSize)
    {
      Precondition.IsTrue(p_InitialBatchSize > 0, BATCH_SIZE_PRECONDITION_MESSAGE);

      this.BatchSize = p_InitialBatchSize;
      m_Buffer = new List<T>(p_InitialBatchSize);
    }

    /// <summary>
    /// Synchronized locks on the instance, so concurrent calls share the one buffer without
    /// interleaving. With BatchSize 3 and seven elements, the operation receives lists of 3, 3 and
    /// 1 items.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void HandleElements(IEnumerable<T> p_Elements, Action<List<T>> p_Operation)
    {
      foreach (var element in p_Elements)
      {
        m_Buffer.Add(element);

        if (m_Buffer.Count >= BatchSize)
        {
          EmptyBuffer(p_Operation);
        }
      }

      if (m_Buffer.Count > 0)
      {
        EmptyBuffer(p_Operation);
      }
    }

    private void EmptyBuffer(Action<List<T>> p_Operation)
    {
      p_Operation.Invoke(m_Buffer);
      // A new list is started instead of clearing the old one, so the list already handed to the
      // operation keeps its items.
      m_Buffer = new List<T>();
    }
  }
}
