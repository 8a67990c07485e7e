/*
 * Checks two parts of the framework data model against hand-built objects. The excluded-template
 * filter is run over a throwaway database with a template under an AldevelModule template folder
 * and a template straight under templates. IndexDatabaseProperties is checked for writing a date
 * and reading it back, for refusing a stored non-date, and for reading a date from its property
 * store when the database properties lack it. A dictionary-backed store stands in for the index
 * property store.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Templates;
using Sitecore;
using Sitecore.ContentSearch.Maintenance;
using Sitecore.Data;
using Sitecore.Data.Items;
using Xunit;

namespace Aldevel.Tests.Framework
{
    public class DataModelTests
    {
        /// <summary>
        /// Holds values in memory for one test; an unknown name reads as null and Set overwrites
        /// earlier values.
        /// </summary>
        private class PropertyStore : IIndexPropertyStore
        {
            private readonly Dictionary<string, string> m_Values = new Dictionary<string, string>();

            public string Key => "web_index";

            public string Get(string p_Name) => m_Values.TryGetValue(p_Name, out var value) ? value : null;

            public void Set(string p_Name, string p_Value) => m_Values[p_Name] = p_Value;
        }

        private static Item Add(Database p_Database, string p_Name, ID p_TemplateId, Item p_Parent)
        {
            // Each item gets a fresh random ID; a null parent makes a root item.
            return p_Database.AddItem(new Item(ID.NewID, p_Name, p_TemplateId, p_Parent?.ID, p_Database));
        }

        [Fact]
        public void ExcludedTemplateFilter_ExcludesItemsOfTemplatesUnderThePluginTemplateRoots()
        {
            // A unique database name per run keeps these items apart from every other test's
            // items.
            var database = new Database("f4c-" + Guid.NewGuid());
            var templates = Add(database, "templates", TemplateIDs.Folder, Add(database, "sitecore", TemplateIDs.Folder, null));
            // Search Page sits under templates/AldevelModule while Article below sits straight
            // under templates; only that placement differs between the two.
            var pluginTemplate = Add(database, "Search Page", TemplateIDs.Template, Add(database, "AldevelModule", TemplateIDs.TemplateFolder, templates));
            var siteTemplate = Add(database, "Article", TemplateIDs.Template, templates);
            var filter = new AldevelExcludedTemplateFilter();

            // Only the database and template ID reach the filter, so where these items live does
            // not affect the outcome.
            var pluginItem = new ItemWrapper(Add(database, "search", pluginTemplate.ID, templates));
            var siteItem = new ItemWrapper(Add(database, "article", siteTemplate.ID, templates));

            Assert.True(filter.IsTemplateExcluded(pluginItem.Database, pluginItem.TemplateID));
            Assert.False(filter.IsTemplateExcluded(siteItem.Database, siteItem.TemplateID));
        }

        [Fact]
        public void IndexDatabaseProperties_ReadsADateBack_AndRejectsAValueThatIsNoDate()
        {
            // The date is UTC with whole seconds, so it can round-trip exactly.
            var lastUpdate = new DateTime(2024, 3, 5, 10, 20, 30, DateTimeKind.Utc);
            var properties = new IndexDatabaseProperties(new PropertyStore(), new DatabasePropertiesWrapper(new DatabaseProperties()));

            properties.SetDateValue("LastUpdate", lastUpdate);
            Assert.Equal(lastUpdate, properties.GetDateValue("LastUpdate"));

            // Overwriting the same name with text that parses as no date makes the next date read
            // throw.
            properties.SetStringValue("LastUpdate", "not a date");
            Assert.Throws<ArgumentException>(() => properties.GetDateValue("LastUpdate"));
        }

        [Fact]
        public void IndexDatabaseProperties_ReadsADateBack_FromItsPropertyStoreCopy()
        {
            var lastUpdate = new DateTime(2024, 3, 5, 10, 20, 30, DateTimeKind.Utc);
            var store = new PropertyStore();
            // The true argument also writes the date to the store, and the next line reads it
            // through a new instance that has only the store in common.
            new IndexDatabaseProperties(store, new DatabasePropertiesWrapper(new DatabaseProperties())).SetDateValue("LastUpdate", lastUpdate, true);

            // Database properties without the value, as on another server: the date comes from the property store.
            Assert.Equal(lastUpdate, new IndexDatabaseProperties(store, new DatabasePropertiesWrapper(new DatabaseProperties())).GetDateValue("LastUpdate"));
        }
    }
}
