/*
 * Argument object for the aldevelPostItemProcessingPipeline. It pairs an indexable with its
 * AldevelIndexableItem, keeps the index configuration when it is an AldevelIndexConfiguration, and
 * holds an output list of Aldevel items. Equals compares IsValid, both items' ids and the output
 * ids in order, and GetHashCode mixes the same values. Two distinct args built from equal ids and
 * flags therefore compare equal.
 */
using Aldevel.AbstractLayer.RepositoryItem;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Pipelines;
using Sitecore.ContentSearch;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.SearchProvider.Pipelines
{
  /// <summary>
  /// Carries one indexable and its Aldevel counterpart through post-processing; output starts with
  /// the input item so processors can add to or replace it.
  /// </summary>
  public class AldevelPostItemProcessingPipelineArgs : AbstractAldevelPipelineArgs
  {
    #region Properties

    public AldevelIndexableItem AldevelItem { get; set; }
    public AldevelIndexConfiguration IndexConfiguration { get; set; }
    public List<AldevelIndexableItem> OutputAldevelItems { get; set; }
    public override bool IsValid { get; set; }
    public IIndexable Item { get; set; }
    public sealed override string PipelineName { get; protected set; }

    #endregion Properties

    #region Constructor

    /// <summary>
    /// The index configuration may be null when it is not a AldevelIndexConfiguration, because the
    /// cast uses "as".
    /// </summary>
    public AldevelPostItemProcessingPipelineArgs(IIndexable p_Item, AldevelIndexableItem p_AldevelIndexableItem, ProviderIndexConfiguration p_IndexConfiguration)
    {
      // Both items are required; the configuration is not checked and may be null.
      Precondition.NotNull(p_Item, () => p_Item);
      Precondition.NotNull(p_AldevelIndexableItem, () => p_AldevelIndexableItem);

      Item = p_Item;
      AldevelItem = p_AldevelIndexableItem;

      IndexConfiguration = p_IndexConfiguration as AldevelIndexConfiguration;

      OutputAldevelItems = new List<AldevelIndexableItem> { AldevelItem };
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

      if (!(p_OtherObj is AldevelPostItemProcessingPipelineArgs))
      {
        return false;
      }

      var otherArgs = p_OtherObj as AldevelPostItemProcessingPipelineArgs;

      if (this.IsValid != otherArgs.IsValid)
      {
        return false;
      }

      // When Item and AldevelItem are null on both sides, the args are equal as soon as IsValid
      // matches; the output lists are not compared in that case.
      if (AreItemsOrAldevelItemsNull(otherArgs))
      {
        return true;
      }

      // AreItemsEquals is false when either Item is null. Args with one null Item are therefore
      // unequal, and so are args whose Items are both null but whose AldevelItems are not.
      if (!AreItemsEquals(otherArgs) || !AreAldevelItemEquals(otherArgs))
      {
        return false;
      }

      // The lengths must match before the positional comparison below, which indexes the other
      // list by i.
      if (otherArgs.OutputAldevelItems == null || OutputAldevelItems.Count != otherArgs.OutputAldevelItems.Count)
      {
        return false;
      }

      // Output lists must match by position: the same Aldevel ids in a different order are not
      // equal.
      return !OutputAldevelItems.Where((aldevelIndexableItem, i) => !aldevelIndexableItem.Id.Equals(otherArgs.OutputAldevelItems[i].Id, StringComparison.Ordinal)).Any();
    }

    public override int GetHashCode()
    {
      // Each part has its own multiplier: 23 for the item id, 13 for the Aldevel id and 17 per
      // output id. Example: IsValid false, item id hash 4, Aldevel id hash 2 and one output id
      // hash 2 give ((19*23+4)*13+2)*17+2 = 97497.
      var hashCode = this.IsValid ? 17 : 19;

      if (Item != null && Item.Id != null && Item.Id.Value != null)
      {
        hashCode = (hashCode * 23) + Item.Id.Value.GetHashCode();
      }

      if (AldevelItem != null && !String.IsNullOrEmpty(AldevelItem.Id))
      {
        hashCode = (hashCode * 13) + AldevelItem.Id.GetHashCode();
      }

      foreach (var item in OutputAldevelItems)
      {
        hashCode = (hashCode * 17) + item.Id.GetHashCode();
      }

      return hashCode;
    }

    public override string ToString()
    {
      var itemDump = Item.Id != null ? Item.Id.Value.ToString() : "Id is null";

      return String.Format("Item id : {0}, IsValid : {1}, Item Dump : {2}", itemDump, IsValid, Item);
    }

    private bool AreItemsEquals(AldevelPostItemProcessingPipelineArgs p_AldevelPostItemProcessingPipeline)
    {
      return Item != null && p_AldevelPostItemProcessingPipeline.Item != null && AreItemIdsEqual(Item.Id, p_AldevelPostItemProcessingPipeline.Item.Id);
    }

    /// <summary>
    /// Two null ids count as equal, and a single null id does not; otherwise the wrapped values are
    /// compared with object.Equals.
    /// </summary>
    private bool AreItemIdsEqual(IIndexableId p_LeftId, IIndexableId p_RightId)
    {
      if (p_LeftId == null && p_RightId == null)
      {
        return true;
      }

      if (p_LeftId == null || p_RightId == null)
      {
        return false;
      }

      return object.Equals(p_LeftId.Value, p_RightId.Value);
    }

    /// <summary>
    /// The string != operator compares Aldevel ids by ordinal value, case-sensitively. Two null
    /// AldevelItems count as equal here.
    /// </summary>
    private bool AreAldevelItemEquals(AldevelPostItemProcessingPipelineArgs p_Item)
    {
      if ((AldevelItem == null && p_Item.AldevelItem != null) || (AldevelItem != null && p_Item.AldevelItem == null))
      {
        return false;
      }

      if (AldevelItem != null && p_Item.AldevelItem != null && AldevelItem.Id != p_Item.AldevelItem.Id)
      {
        return false;
      }

      return true;
    }

    private bool AreItemsOrAldevelItemsNull(AldevelPostItemProcessingPipelineArgs p_AldevelPostItemProcessingPipeline)
    {
      return (Item == null && p_AldevelPostItemProcessingPipeline.Item == null) && (AldevelItem == null && p_AldevelPostItemProcessingPipeline.AldevelItem == null);
    }

    #endregion Methods

    private const string PIPELINE_NAME = "aldevelPostItemProcessingPipeline";
  }
}
