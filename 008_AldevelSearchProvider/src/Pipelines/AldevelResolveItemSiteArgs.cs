/*
 * Holds the item whose site is to be resolved and a ResolvedSiteName slot that processors fill in;
 * the constructor requires a non-null item and marks the args valid.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;

namespace Aldevel.SearchProvider.Pipelines
{
  public class AldevelResolveItemSiteArgs : AbstractAldevelPipelineArgs
  {
    internal const string PIPELINE_NAME = "aldevelResolveItemSite";

    public sealed override bool IsValid { get; set; }

    public sealed override string PipelineName { get; protected set; }

    public IItem Item { get; private set; }

    public string ResolvedSiteName { get; set; }

    public AldevelResolveItemSiteArgs(IItem p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);
      this.PipelineName = PIPELINE_NAME;
      this.IsValid = true;
      this.Item = p_Item;
    }

    public override string ToString()
    {
      // Item?.ID keeps this from throwing even if Item were null; an unresolved site shows as
      // empty text after its label.
      return $"Item: {this.Item?.ID}, ResolvedSiteName: {this.ResolvedSiteName}";
    }
  }
}
