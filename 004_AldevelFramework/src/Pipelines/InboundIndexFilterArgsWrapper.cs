/*
 * Adapts InboundIndexFilterArgs to IInboundIndexFilterArgs. The exclusion flag forwards directly
 * and the indexable is wrapped. ForceDeleteItem is kept in the args' CustomData under a public key
 * that other code can read.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch.Pipelines.IndexingFilters;

namespace Aldevel.Framework.Pipelines
{
  public class InboundIndexFilterArgsWrapper : IInboundIndexFilterArgs
  {
    public const string FORCE_DELETE_ITEM_CUSTOM_DATA = "ForceDeleteItem";

    private readonly InboundIndexFilterArgs m_Args;

    public IIndexableWrapper IndexableToIndex
    {
      get
      {
        if (m_Args.IndexableToIndex == null)
        {
          return null;
        }

        return new IndexableWrapper(m_Args.IndexableToIndex);
      }
    }

    public bool IsExcluded
    {
      get
      {
        return m_Args.IsExcluded;
      }
      set
      {
        m_Args.IsExcluded = value;
      }
    }

    public bool ForceDeleteItem
    {
      get
      {
        // The is check turns a null or non-bool entry into false instead of failing the cast.
        return m_Args.CustomData[FORCE_DELETE_ITEM_CUSTOM_DATA] is bool && (bool)m_Args.CustomData[FORCE_DELETE_ITEM_CUSTOM_DATA];
      }
      set
      {
        // Stores a boxed bool, which the getter's is check then accepts.
        m_Args.CustomData[FORCE_DELETE_ITEM_CUSTOM_DATA] = value;
      }
    }

    public InboundIndexFilterArgsWrapper(InboundIndexFilterArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      m_Args = p_Args;
    }
  }
}
