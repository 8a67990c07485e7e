using System;
using System.Linq;
using Aldevel.UI.Components.Models.SearchInterfaces;
using Aldevel.UI.Components.Models.Facets;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Mvc.Presentation;
using Xunit;

namespace Aldevel.Tests.UI
{
    public class ComponentModelTests
    {
        private static Rendering CreateRendering(string p_Parameters, string p_DataSource)
        {
            var database = new Database("ui-models-" + Guid.NewGuid().ToString("N"));
            Sitecore.Context.Item = database.AddItem(new Item(ID.NewID, "page", ID.NewID, ID.Null, database));
            var rendering = new Rendering { Item = database.AddItem(new Item(ID.NewID, "facet", ID.NewID, ID.Null, database)), DataSource = p_DataSource };
            rendering.Properties["Parameters"] = p_Parameters;
            return rendering;
        }

        [Fact]
        public void FacetModel_InitializedFromARendering_WritesItsOptions()
        {
            var model = new FacetModel();
            model.Initialize(CreateRendering("FacetTitle=Language&FacetNumberOfValues=5&FacetEnableCollapse=1", "{" + Guid.NewGuid() + "}"));

            Assert.Equal("Language", model.RawProperties["title"]);
            Assert.Equal("5", model.RawProperties["number-of-values"]);
            Assert.Equal("true", model.RawProperties["enable-collapse"]);
            Assert.DoesNotContain(model.ValidateModel().Errors, error => error.Text.Contains("Data Source"));
        }

        [Fact]
        public void SearchInterfaceModel_InitializedFromARendering_WritesItsOptions()
        {
            var model = new SearchInterfaceModel();
            model.Initialize(CreateRendering("AutoTriggerQuery=0&ExcerptLength=120", "{" + Guid.NewGuid() + "}"));

            Assert.Equal("false", model.RawProperties["auto-trigger-query"]);
            Assert.Equal("120", model.RawProperties["excerpt-length"]);
            Assert.Contains(model.ValidateModel().Errors, error => error.Text.Contains("initilization file"));
        }

        [Fact]
        public void Component_WithoutADataSource_ReportsIt()
        {
            var model = new FacetModel();
            model.Initialize(CreateRendering("FacetTitle=Language", null));

            Assert.False(model.IsConfigured);
            Assert.Contains(model.ValidateModel().Errors, error => error.Text == "This components requires a Data Source.");
        }
    }
}
