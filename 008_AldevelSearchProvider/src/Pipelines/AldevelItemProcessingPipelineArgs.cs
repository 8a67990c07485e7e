/*
 * Argument object for the aldevelItemProcessingPipeline. It carries one indexable item and an
 * output list that starts out holding that same item, so processors can append to it or replace
 * it. Equality and hashing compare IsValid, the input item's id value and the output ids in order,
 * not the item objects themselves.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchProvider.Pipelines
{
  public class AldevelItemProcessingPipelineArgs : AbstractAldevelPipelineArgs
  {
    #region Properties

    public override bool IsValid { get; set; }
    public IIndexable Item { get; set; }
    public List<IIndexable> OutputItems { get; private set; }
    public sealed override string PipelineName { get; protected set; }

    #endregion Properties

    #region Constructor

    public AldevelItemProcessingPipelineArgs(IIndexable p_Item)
    {
      Precondition.NotNull(p_Item, () => p_Item);

      Item = p_Item;
      // Because the output starts with the input, a pipeline whose processors change nothing still
      // yields the original item.
      OutputItems = new List<IIndexable> { Item };

      PipelineName = PIPELINE_NAME;
    }

    #endregion Constructor

    #region Methods

    public override bool Equals(Object p_OtherObj)
    {
      if (p_OtherObj == null)
      {
        return false;
      }

      if (!(p_OtherObj is AldevelItemProcessingPipelineArgs))
      {
        return false;
      }

      var otherAldevelItemProcessingPipelineArgs = p_OtherObj as AldevelItemProcessingPipelineArgs;

      if (this.IsValid != otherAldevelItemProcessingPipelineArgs.IsValid)
      {
        return false;
      }

      // Two args with null items are equal as soon as IsValid matches; their output lists are not
      // compared.
      if (this.Item == null && otherAldevelItemProcessingPipelineArgs.Item == null)
      {
        return true;
      }

      if (this.Item == null || otherAldevelItemProcessingPipelineArgs.Item == null)
      {
        return false;
      }

      if (!AreItemIdsEqual(this.Item.Id, otherAldevelItemProcessingPipelineArgs.Item.Id))
      {
        return false;
      }

      if (!AreOutputItemIdsEqual(this.OutputItems, otherAldevelItemProcessingPipelineArgs.OutputItems))
      {
        return false;
      }

      return true;
    }

    public override int GetHashCode()
    {
      // The seed is 17 or 19 depending on IsValid, then the ids are mixed in. Example: IsValid
      // true, item id hash 5 and one output id hash 5 give (17*23+5)*29+5 = 11489.
      int hashCode = this.IsValid ? 17 : 19;

      if (Item != null && Item.Id != null && Item.Id.Value != null)
      {
        hashCode = (hashCode * 23) + Item.Id.Value.GetHashCode();
      }

      return OutputItems.Aggregate(hashCode, (current, item) => (current * 29) + item.Id.Value.GetHashCode());
    }

    public override string ToString()
    {
      var itemDump = Item.Id != null ? Item.Id.Value.ToString() : "Id is null";

      return String.Format("Item id : {0}, IsValid : {1}, Item Dump : {2}", itemDump, IsValid, Item);
    }

    private bool AreItemIdsEqual(IIndexableId p_ThisId, IIndexableId p_OtherId)
    {
      if (p_ThisId == null && p_OtherId == null)
      {
        return true;
      }

      if (p_ThisId == null || p_OtherId == null)
      {
        return false;
      }

      // object.Equals compares the wrapped id values, so two distinct id objects holding equal
      // values match.
      return object.Equals(p_ThisId.Value, p_OtherId.Value);
    }

    /// <summary>
    /// Ids are compared position by position, so the same ids in a different order are not equal.
    /// Lists of different lengths fail at once.
    /// </summary>
    private bool AreOutputItemIdsEqual(List<IIndexable> p_ThisOutputItems, List<IIndexable> p_OtherOutputItems)
    {
      if (p_ThisOutputItems.Count != p_OtherOutputItems.Count)
      {
        return false;
      }

      bool result = true;
      for (int i = 0; i < p_ThisOutputItems.Count; i++)
      {
        result = AreItemIdsEqual(p_ThisOutputItems[i].Id, p_OtherOutputItems[i].Id);

        if (!result)
        {
          break;
        }
      }

      return result;
    }

    #endregion Methods

    private const string PIPELINE_NAME = "aldevelItemProcessingPipeline";
  }
}
