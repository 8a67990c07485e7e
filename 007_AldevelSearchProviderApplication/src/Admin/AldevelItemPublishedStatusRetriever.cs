/*
 * Reports, for each mandatory item, whether it exists with at least one version in the current
 * site's main database and, when asked, in its content database. GetPublishedStatus builds one
 * status record per item and leaves a flag unset when that database is absent or not checked.
 * AreAllItemsPublished folds those records into one answer. The parameterless overloads take the
 * content-database choice from the wrapper, so by default the wrapper decides whether the second
 * lookup runs.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;

namespace Aldevel.SearchProvider.Applications.Admin
{
  public class AldevelItemPublishedStatusRetriever : IAldevelItemPublishedStatusRetriever
  {
    private readonly AldevelMandatoryItems m_AldevelMandatoryItems;
    private readonly ICurrentSiteDatabasesWrapper m_CurrentSiteDatabasesWrapper;

    public AldevelItemPublishedStatusRetriever(ICurrentSiteDatabasesWrapper p_CurrentSiteDatabasesWrapper)
      : this(p_CurrentSiteDatabasesWrapper, new AldevelMandatoryItems())
    {
    }

    public AldevelItemPublishedStatusRetriever(ICurrentSiteDatabasesWrapper p_CurrentSiteDatabasesWrapper, AldevelMandatoryItems p_AldevelMandatoryItems)
    {
      Precondition.NotNull(p_CurrentSiteDatabasesWrapper, () => p_CurrentSiteDatabasesWrapper);
      Precondition.NotNull(p_AldevelMandatoryItems, () => p_AldevelMandatoryItems);

      this.m_CurrentSiteDatabasesWrapper = p_CurrentSiteDatabasesWrapper;
      this.m_AldevelMandatoryItems = p_AldevelMandatoryItems;
    }

    public IList<AldevelItemPublishedStatus> GetPublishedStatus()
    {
      return this.GetPublishedStatus(this.m_CurrentSiteDatabasesWrapper.ValidateContentDatabase);
    }

    public IList<AldevelItemPublishedStatus> GetPublishedStatus(bool p_ValidateContentDatabase) 
    {
      IList<AldevelItemPublishedStatus> result = new List<AldevelItemPublishedStatus>();

      // ToArray materializes the mandatory item list once before the loop starts.
      foreach (var item in this.m_AldevelMandatoryItems.GetMandatoryItems().ToArray())
      {
        var itemPublishedStatus = new AldevelItemPublishedStatus(item);

        if (this.m_CurrentSiteDatabasesWrapper.Database != null)
        {
          itemPublishedStatus.IsPublishedInDatabase = this.IsItemIdInDatabase(this.m_CurrentSiteDatabasesWrapper.Database, item.Id);
        }

        // The content lookup needs both a content database and the caller's consent; otherwise
        // IsPublishedInContentDatabase keeps its unset value.
        if (this.m_CurrentSiteDatabasesWrapper.ContentDatabase != null && p_ValidateContentDatabase)
        {
          itemPublishedStatus.IsPublishedInContentDatabase = this.IsItemIdInDatabase(this.m_CurrentSiteDatabasesWrapper.ContentDatabase, item.Id);
        }

        result.Add(itemPublishedStatus);
      }

      return result;
    }

    public bool AreAllItemsPublished()
    {
      return this.AreAllItemsPublished(this.m_CurrentSiteDatabasesWrapper.ValidateContentDatabase);
    }

    public bool AreAllItemsPublished(bool p_ValidateContentDatabase)
    {
      // All returns true for an empty mandatory list, so having no items counts as fully
      // published.
      return this.GetPublishedStatus(p_ValidateContentDatabase).All(this.IsItemPublished);
    }

    private bool IsItemPublished(AldevelItemPublishedStatus p_AldevelItemPublishedStatus)
    {
      // An item counts as published if it is found in the main database; failing that, only a
      // found result in the content database saves it. Example: main unset and content false gives
      // false; main false and content true gives true.
      if (!p_AldevelItemPublishedStatus.IsPublishedInDatabase.HasValue || !p_AldevelItemPublishedStatus.IsPublishedInDatabase.Value)
      {
        return p_AldevelItemPublishedStatus.IsPublishedInContentDatabase.HasValue && p_AldevelItemPublishedStatus.IsPublishedInContentDatabase.Value;
      }
      return true;
    }

    private bool IsItemIdInDatabase(IDatabaseWrapper p_Database, string p_ItemId)
    {
      var item = p_Database.GetItem(p_ItemId);

      return item != null && item.Versions.HasVersion();
    }
  }
}
