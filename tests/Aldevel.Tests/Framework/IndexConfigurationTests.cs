using System.IO;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Sitecore.Configuration;
using Sitecore.Exceptions;
using Xunit;

namespace Aldevel.Tests.Framework
{
    /// <summary>
    /// The default index configuration as the search provider reads it: the host factory creates it from its config node.
    /// </summary>
    public class IndexConfigurationTests
    {
        private static AldevelIndexConfigurationFactory LoadHost(string p_Aldevel)
        {
            var root = Path.Combine(Path.GetTempPath(), "f4b-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore>" + p_Aldevel + "</sitecore>");
            Factory.Load(root);
            return new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper());
        }

        [Fact]
        public void DefaultConfiguration_TakesTheNodeValuesOverTheDefaults()
        {
            // On hosts before 8.1 the computed-field accessor is the framework's own; later hosts take the search provider's.
            var factory = LoadHost("<settings><setting name=\"HostVersion\" value=\"8.0.0.0\" /></settings>"
                + "<aldevel><defaultIndexConfiguration type=\"Aldevel.Framework.Configuration.AldevelIndexConfiguration, Aldevel.Framework\">"
                + "<farmName>farm/1</farmName><serverUrl> https://search.example.com </serverUrl><fieldsBatchSize>20</fieldsBatchSize>"
                + "<multipleValueSeparator></multipleValueSeparator><queryConfiguration type=\"Aldevel.Framework.Configuration.QueryConfiguration, Aldevel.Framework\" />"
                + "</defaultIndexConfiguration></aldevel>");

            var configuration = factory.GetDefaultConfiguration();

            Assert.Equal("farm_1", configuration.FarmName);
            Assert.Equal("https://search.example.com", configuration.ServerUrl);
            Assert.Equal(20, configuration.FieldsBatchSize);
            Assert.Equal(";", configuration.MultipleValueSeparator);
            Assert.Equal("website", configuration.SiteName);
            Assert.NotNull(configuration.QueryConfiguration);
        }

        [Fact]
        public void DefaultConfiguration_WithoutItsNode_Throws()
        {
            var factory = LoadHost("<aldevel />");

            Assert.Throws<ConfigurationException>(() => factory.GetDefaultConfiguration());
        }
    }
}
