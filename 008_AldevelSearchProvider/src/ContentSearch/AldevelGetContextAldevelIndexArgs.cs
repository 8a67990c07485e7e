/*
 * Pipeline arguments for resolving which Aldevel index applies to an indexable. The fixed pipeline
 * name routes them to aldevelGetContextAldevelIndex, and they always report themselves as valid.
 */
using Aldevel.Framework.Pipelines;

using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Pipelines.GetContextIndex;

namespace Aldevel.SearchProvider.ContentSearch
{
  public class AldevelGetContextAldevelIndexArgs : GetContextIndexArgs, IAldevelPipelineArgs
  {
    public AldevelGetContextAldevelIndexArgs(IIndexable p_Indexable)
      : base(p_Indexable)
    {
    }

    public string PipelineName
    {
      get { return "aldevelGetContextAldevelIndex"; }
    }

    public bool IsValid
    {
      get { return true; }
    }
  }
}
