using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.ContentSearch;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Globalization;
using TemplateItemWrapper = Aldevel.Framework.Items.TemplateItemWrapper;

namespace Aldevel.Framework.Databases
{
    /// <summary>
    /// Wraps a Sitecore Database. When it is built from a null database or from a name alone,
    /// SitecoreDatabase stays null, and only Name, Properties and IsDatabaseValid can be used
    /// without throwing.
    /// </summary>
    public class DatabaseWrapper : IDatabaseWrapper
    {
        public DatabaseWrapper(Database p_Database)
        {
            // A null database is accepted silently, leaving Name and SitecoreDatabase null.
            // Callers check IsDatabaseValid.
            if (p_Database != null)
            {
                SitecoreDatabase = p_Database;
                Name = p_Database.Name;
            }
        }

        /// <summary>
        /// Only the name is set here. SitecoreDatabase is never resolved from it, so item methods
        /// fail on this instance.
        /// </summary>
        public DatabaseWrapper(string p_DatabaseName)
        {
            Precondition.NotEmpty(p_DatabaseName, () => p_DatabaseName);

            Name = p_DatabaseName;
        }

        #region IDatabaseWrapper Members

        /// <summary>
        /// Gets the database's name.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the database properties.
        /// </summary>
        public IDatabaseProperties Properties
        {
            get
            {
                // Created lazily once and cached. Returns null while there is no database or no
                // properties.
                if (m_Properties == null && SitecoreDatabase != null && SitecoreDatabase.Properties != null)
                {
                    m_Properties = new DatabasePropertiesWrapper(SitecoreDatabase.Properties);
                }

                return m_Properties;
            }
        }

        /// <summary>
        /// Gets the Sitecore database
        /// </summary>
        public Database SitecoreDatabase { get; private set; }

        /// <summary>
        /// Creates the item path.
        /// </summary>
        /// <param name="p_ItemPath">The item path.</param>
        /// <returns></returns>
        public IItem CreateItemPath(string p_ItemPath)
        {
            Precondition.NotEmpty(p_ItemPath, () => p_ItemPath);

            return new ItemWrapper(SitecoreDatabase.CreateItemPath(p_ItemPath));
        }

        /// <summary>
        /// Creates the item path.
        /// </summary>
        /// <param name="p_ItemPath">The item path.</param>
        /// <param name="p_Template">The template.</param>
        /// <returns></returns>
        public IItem CreateItemPath(string p_ItemPath, ITemplateItem p_Template)
        {
            Precondition.NotEmpty(p_ItemPath, () => p_ItemPath);
            Precondition.NotNull(p_Template, () => p_Template);

            return new ItemWrapper(SitecoreDatabase.CreateItemPath(p_ItemPath, p_Template.SitecoreTemplateItem));
        }

        /// <summary>
        /// Gets the indexable item.
        /// </summary>
        /// <param name="p_ItemId"></param>
        /// <returns></returns>
        public IIndexable GetIndexableItem(ID p_ItemId)
        {
            Precondition.NotNull(p_ItemId, () => p_ItemId);

            // Uses the context language. The cast is applied to the indexer result without a null
            // check.
            return (SitecoreIndexableItem) SitecoreDatabase.Items[p_ItemId,Sitecore.Context.Language];
        }


        /// <summary>
        /// Gets the item specified by its ID in the context's language
        /// </summary>
        public IItem GetItem(string p_ItemId)
        {
            Precondition.NotEmpty(p_ItemId, () => p_ItemId);

            Item item = SitecoreDatabase.GetItem(p_ItemId);

            if (item == null)
            {
                return null;
            }

            return new ItemWrapper(item);
        }

        /// <summary>
        /// Gets the item specified by its ID in the specified language
        /// </summary>
        public IItem GetItem(string p_ItemId, Language p_Language)
        {
            Precondition.NotEmpty(p_ItemId, () => p_ItemId);
            Precondition.NotNull(p_Language, () => p_Language);

            Item item = SitecoreDatabase.GetItem(p_ItemId, p_Language);

            if (item == null)
            {
                return null;
            }

            return new ItemWrapper(item);
        }

        /// <summary>
        /// Gets the template item.
        /// </summary>
        /// <param name="p_Path">The path.</param>
        /// <returns></returns>
        public ITemplateItem GetTemplateItem(string p_Path)
        {
            Precondition.NotEmpty(p_Path, () => p_Path);

            // The cast and the wrapper receive whatever GetItem returns, including null for a
            // missing path.
            return new TemplateItemWrapper((TemplateItem)SitecoreDatabase.GetItem(p_Path));
        }

        /// <summary>
        /// Checks whether the database is valid
        /// </summary>
        /// <returns>Returns true if database is not null</returns>
        public bool IsDatabaseValid()
        {
            return SitecoreDatabase != null;
        }

        /// <summary>
        ///  Returns the root item of the database.
        /// </summary>
        /// <returns></returns>
        public IItem GetRootItem()
        {
            // Wraps the root item without a null check.
            return new ItemWrapper(SitecoreDatabase.GetRootItem());
        }


        /// <summary>
        /// Finds all items which match a given query.
        /// </summary>
        /// <param name="p_Query">The query.</param>
        /// <returns>List of matching items.</returns>
        /// <exception cref="System.Exception">Thrown if the syntax for p_Query is incorrect.</exception>
        public IEnumerable<IItem> SelectItems(string p_Query)
        {
            Precondition.NotEmpty(p_Query, () => p_Query);

            // Lazy projection, so each enumeration creates new wrappers over the same query
            // result.
            return SitecoreDatabase.SelectItems(p_Query).Select(item => new ItemWrapper(item));  
        }

        #endregion

        #region Member Properties
        private IDatabaseProperties m_Properties;
        #endregion
    }
}
