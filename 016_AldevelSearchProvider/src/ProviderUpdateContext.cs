/*
 * Adapts AbstractProviderUpdateContext to Sitecore's IProviderUpdateContext and
 * IProviderOperationContext. The explicit interface members forward adds, updates, deletes,
 * commits and optimizes to the base, which is built from the index summary and the
 * IIndexCommunication passed in. The constructor records the index, copies its Database when it is
 * a ProviderIndex, and sets default ParallelOptions. The public overloads that take arrays of
 * execution contexts check the document and forward it with a null execution context. No shard is
 * ever reported as having pending changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using Aldevel.AbstractLayer.Communication.Index;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq.Common;

namespace Aldevel.SearchProvider
{
  public class ProviderUpdateContext : AbstractProviderUpdateContext, IProviderUpdateContext, IProviderOperationContext, IDisposable
  {
    #region Attributes

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

    private readonly ISearchIndex m_SearchIndex;

    #endregion

    #region Properties

    public ISearchIndex Index
    {
      get { return m_SearchIndex; }
    }

    public IEnumerable<Sitecore.ContentSearch.Sharding.Shard> ShardsWithPendingChanges
    {
      // A new empty sequence is returned on every read, so callers iterating pending shards find
      // nothing to process.
      get { return Enumerable.Empty<Sitecore.ContentSearch.Sharding.Shard>(); }
    }

    #endregion

    #region Constructors

    public ProviderUpdateContext(ISearchIndex p_Index, IIndexCommunication p_Communication)
      : base(p_Index.Summary, p_Communication)
    {
      s_Logger.TraceEntering("ProviderUpdateContext(ISearchIndex, IIndexCommunication)");

      Precondition.NotNull(p_Index, () => p_Index);

      m_SearchIndex = p_Index;

      // Only a ProviderIndex supplies a Database. For any other ISearchIndex, Database keeps
      // whatever value the base class gives it.
      ProviderIndex index = p_Index as ProviderIndex;
      if (index != null)
      {
        Database = index.Database;
      }

      // A fresh ParallelOptions carries default settings: no cap on the degree of parallelism and
      // no cancellation token.
      ParallelOptions = new ParallelOptions();

      s_Logger.TraceExiting("ProviderUpdateContext(ISearchIndex, IIndexCommunication)");
    }

    #endregion

    #region IProviderUpdateContext

    bool IProviderUpdateContext.IsParallel
    {
      get { return IsParallel; }
    }

    ParallelOptions IProviderUpdateContext.ParallelOptions
    {
      get { return ParallelOptions; }
    }

    ICommitPolicyExecutor IProviderUpdateContext.CommitPolicyExecutor
    {
      get { return CommitPolicyExecutor; }
    }

    /// <summary>
    /// A call through the interface with a single execution context passes that context to the base
    /// unchanged, unlike the public array overloads, which pass null.
    /// </summary>
    void IProviderUpdateContext.AddDocument(object itemToAdd, IExecutionContext executionContext)
    {
      base.AddDocument(itemToAdd, executionContext);
    }

    void IProviderUpdateContext.UpdateDocument(object itemToUpdate, object criteriaForUpdate,
      IExecutionContext executionContext)
    {
      base.UpdateDocument(itemToUpdate, criteriaForUpdate, executionContext);
    }

    void IProviderUpdateContext.Delete(IIndexableUniqueId id)
    {
      base.Delete(id);
    }

    void IProviderUpdateContext.Delete(IIndexableId id)
    {
      base.Delete(id);
    }

    void IProviderOperationContext.Commit()
    {
      base.Commit();
    }

    void IProviderOperationContext.Optimize()
    {
      base.Optimize();
    }

    #endregion

    #region Generic Methods

    public void AddDocument(object p_ItemToAdd, IExecutionContext[] p_ExecutionContexts)
    {
      s_Logger.TraceEntering("AddDocument");

      Precondition.NotNull(p_ItemToAdd, () => p_ItemToAdd);

      base.AddDocument(p_ItemToAdd, (IExecutionContext)null);

      s_Logger.TraceExiting("AddDocument");
    }

    public void UpdateDocument(object p_ItemToUpdate, object p_CriteriaForUpdate, IExecutionContext[] p_ExecutionContexts)
    {
      s_Logger.TraceEntering("UpdateDocument");

      Precondition.NotNull(p_ItemToUpdate, () => p_ItemToUpdate);

      base.UpdateDocument(p_ItemToUpdate, p_CriteriaForUpdate, (IExecutionContext)null);

      s_Logger.TraceExiting("UpdateDocument");
    }

    #endregion
  }
}
