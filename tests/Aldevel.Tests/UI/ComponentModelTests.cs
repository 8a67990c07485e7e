/*
 * Tests how the search UI's component models read a rendering. CreateRendering builds a page item
 * and a rendering item in a fresh database, with its parameters given as a query string. Each
 * model is initialized from such a rendering, and the tests read the options it writes to
 * RawProperties and the errors ValidateModel reports. The last test registers a licence manager
 * built from the host's cloud configuration and, in its finally block, puts the singleton
 * registration back.
 */
using System;
using System.Linq;
using Aldevel.SearchProvider.Licensing;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.Tests.Provider;
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.Models.SearchInterfaces;
using Aldevel.UI.Components.Models.Facets;
using Aldevel.UI.Components.Models.Scopes;
using Aldevel.UI.Core.ServiceLocator;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Mvc.Presentation;
using Xunit;

namespace Aldevel.Tests.UI
{
    public class ComponentModelTests
    {
        /// <summary>
        /// Each call uses a database with a unique name and sets the page as the context item, so
        /// renderings made by different calls share no items.
        /// </summary>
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
            // The "Facet" prefix goes and names become lower case and hyphenated:
            // FacetNumberOfValues=5 gives "number-of-values" = "5", and FacetEnableCollapse=1
            // gives "true".
            model.Initialize(CreateRendering("FacetTitle=Language&FacetNumberOfValues=5&FacetEnableCollapse=1", "{" + Guid.NewGuid() + "}"));

            Assert.Equal("Language", model.RawProperties["title"]);
            Assert.Equal("5", model.RawProperties["number-of-values"]);
            Assert.Equal("true", model.RawProperties["enable-collapse"]);
            // A data source is set, so no data source error is expected.
            Assert.DoesNotContain(model.ValidateModel().Errors, error => error.Text.Contains("Data Source"));
        }

        [Fact]
        public void SearchInterfaceModel_InitializedFromARendering_WritesItsOptions()
        {
            var model = new SearchInterfaceModel();
            model.Initialize(CreateRendering("AutoTriggerQuery=0&ExcerptLength=120", "{" + Guid.NewGuid() + "}"));

            // AutoTriggerQuery=0 is written as "false".
            Assert.Equal("false", model.RawProperties["auto-trigger-query"]);
            Assert.Equal("120", model.RawProperties["excerpt-length"]);
            // The error text is matched as the model spells it.
            Assert.Contains(model.ValidateModel().Errors, error => error.Text.Contains("initilization file"));
        }

        [Fact]
        public void FacetModel_ConvertsNameValueParametersAndWritesThemAsJson()
        {
            var model = new FacetModel();
            // The caption is escaped so its own & and = survive the outer parse; it comes back as
            // the JSON object text shown below.
            model.Initialize(CreateRendering("FacetTitle=Language&FacetValueCaption=" + Uri.EscapeDataString("en=English&fr=French"), "{" + Guid.NewGuid() + "}"));
            var empty = new FacetModel();
            // An empty caption writes no "value-caption" key at all.
            empty.Initialize(CreateRendering("FacetTitle=Language&FacetValueCaption=", "{" + Guid.NewGuid() + "}"));

            Assert.Equal("{\"en\" : \"English\" , \"fr\" : \"French\"}", model.RawProperties["value-caption"]);
            Assert.False(empty.RawProperties.ContainsKey("value-caption"));
        }

        [Fact]
        public void Component_WithoutADataSource_ReportsIt()
        {
            var model = new FacetModel();
            // A null data source leaves the model unconfigured and adds this exact error.
            model.Initialize(CreateRendering("FacetTitle=Language", null));

            Assert.False(model.IsConfigured);
            Assert.Contains(model.ValidateModel().Errors, error => error.Text == "This components requires a Data Source.");
        }

        [Fact]
        public void LicenceGatedProperties_AreOffWhenTheCloudRefusesTheLicence()
        {
            StaticComponentsServiceFetcher.GetServiceFetcher();
            using (new ProviderHost())
            {
                // The licence manager as the UI's dependencies make it, from the host's cloud configuration (the cloud replacement, which grants no licence).
                StaticServiceRegistrer.ServiceRegistrer.Register<ILicenseManager>(() => new LicenseManager(new CloudPlatformConfigurationLoader().GetCloudPlatformConfiguration()));
                try
                {
                    var model = new ExternalContentModel();
                    model.Initialize(CreateRendering("ExternalContentSources=Youtube|Web", "{" + Guid.NewGuid() + "}"));

                    // Without a granted licence the external content is off and no option is
                    // written.
                    Assert.False(model.HasExternalContent);
                    Assert.Empty(model.RawProperties);
                }
                finally
                {
                    // Puts back the registration that returns the licence manager singleton, so
                    // later tests do not get the manager made above.
                    StaticServiceRegistrer.ServiceRegistrer.Register<ILicenseManager>(() => LicenseManagerSingleton.LicenseManager);
                }
            }
        }
    }
}
