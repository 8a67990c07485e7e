/*
 * Wraps a Sitecore Database behind IDatabaseWrapper, turning returned items, templates and query
 * results into ItemWrapper and TemplateItemWrapper objects. A wrapper built from a name alone
 * holds no database, so IsDatabaseValid is false, and members other than Properties that use
 * SitecoreDatabase need it to be set. The properties wrapper is created on first access and kept
 * for later reads.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.Items;
using Sitecore;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;

namespace Aldevel.Framework.Databases
{
  public class DatabaseWrapper : IDatabaseWrapper
  {
    /// <summary>
    /// Created lazily by Properties and then reused; it stays null while no database is attached,
    /// so the getter returns null in that case.
    /// </summary>
    private IDatabaseProperties m_Properties;

    public string Name { get; private set; }

    public IDatabaseProperties Properties
    {
      get
      {
        if (m_Properties == null && SitecoreDatabase != null && SitecoreDatabase.Properties != null)
        {
          m_Properties = new DatabasePropertiesWrapper93(SitecoreDatabase.PropertyStore);
        }

        return m_Properties;
      }
    }

    public Database SitecoreDatabase { get; private set; }
    

    /// <summary>
    /// A null database is accepted and leaves both SitecoreDatabase and Name null.
    /// </summary>
    public DatabaseWrapper(Database p_Database)
    {
      if (p_Database != null)
      {
        SitecoreDatabase = p_Database;
        Name = p_Database.Name;
      }
    }

    public DatabaseWrapper(string p_DatabaseName)
    {
      Precondition.NotEmpty(p_DatabaseName, () => () => p_DatabaseName);

      Name = p_DatabaseName;
    }

    public IItem CreateItemPath(string p_ItemPath)
    {
      Precondition.NotEmpty(p_ItemPath, () => () => p_ItemPath);

      return new ItemWrapper(SitecoreDatabase.CreateItemPath(p_ItemPath));
    }

    public IItem CreateItemPath(string p_ItemPath, ITemplateItem p_Template)
    {
      Precondition.NotEmpty(p_ItemPath, () => () => p_ItemPath);
      Precondition.NotNull(p_Template, () => () => p_Template);

      return new ItemWrapper(SitecoreDatabase.CreateItemPath(p_ItemPath, p_Template.SitecoreTemplateItem));
    }

    public IIndexable GetIndexableItem(ID p_ItemId)
    {
      Precondition.NotNull(p_ItemId, () => () => p_ItemId);

      // The item is read in the current context language and converted to SitecoreIndexableItem by
      // an explicit cast.
      return (SitecoreIndexableItem) SitecoreDatabase.Items[p_ItemId, Context.Language];
    }

    public IItem GetItem(string p_ItemId)
    {
      Precondition.NotEmpty(p_ItemId, () => () => p_ItemId);

      Item item = SitecoreDatabase.GetItem(p_ItemId);

      // A missing item yields null rather than a wrapper around null.
      return item == null ? null : new ItemWrapper(item);
    }

    public IItem GetItem(string p_ItemId, Language p_Language)
    {
      Precondition.NotEmpty(p_ItemId, () => () => p_ItemId);
      Precondition.NotNull(p_Language, () => () => p_Language);

      Item item = SitecoreDatabase.GetItem(p_ItemId, p_Language);

      return item == null ? null : new ItemWrapper(item);
    }

    public ITemplateItem GetTemplateItem(string p_Path)
    {
      Precondition.NotEmpty(p_Path, () => () => p_Path);

      return new TemplateItemWrapper((TemplateItem) SitecoreDatabase.GetItem(p_Path));
    }

    public bool IsDatabaseValid()
    {
      return SitecoreDatabase != null;
    }

    public IItem GetRootItem()
    {
      return new ItemWrapper(SitecoreDatabase.GetRootItem());
    }

    public IEnumerable<IItem> SelectItems(string p_Query)
    {
      Precondition.NotEmpty(p_Query, () => () => p_Query);

      // The wrapping is deferred: ItemWrapper objects are created while the result is enumerated,
      // and a fresh set is made on every enumeration.
      return SitecoreDatabase.SelectItems(p_Query).Select(item => new ItemWrapper(item));
    }
  }
}
