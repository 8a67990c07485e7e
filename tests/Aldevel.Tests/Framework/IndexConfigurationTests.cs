/*
 * Loads a temporary host config through Factory.Load and asks AldevelIndexConfigurationFactory for
 * the default index configuration. Values from the node must override the defaults after
 * normalisation, settings without a node must keep their defaults, and a missing node must throw
 * ConfigurationException. LoadHost registers a type handler that supplies the framework's own
 * computed-field accessor.
 */
using System.IO;
using System.Runtime.CompilerServices;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;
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
        /// <summary>The search provider's computed-field accessor (part 016, not in this test) is stood in by the framework's own.</summary>
        private class FrameworkAccessorHandler : BaseCreateInstanceTypeHandler<IAddComputedIndexFieldAccessor>
        {
            public FrameworkAccessorHandler() : base(new AldevelReflectionFactory())
            {
            }

            /// <summary>
            /// Ignores both the features resolver and the arguments, and returns a new framework
            /// accessor every time.
            /// </summary>
            public override IAddComputedIndexFieldAccessor CreateInstance(ISitecoreFeaturesResolver p_Features, object[] p_Arguments) => new AddComputedIndexFieldAccessor();
        }

        private static AldevelIndexConfigurationFactory LoadHost(string p_Aldevel)
        {
            // Forces the provider's static constructor to run here, before the test's handler is
            // registered, instead of at its first use later.
            RuntimeHelpers.RunClassConstructor(typeof(AddComputedIndexFieldAccessorProvider).TypeHandle);
            // The registration goes into the process-wide ObjectFactory.Current and is repeated on
            // every LoadHost call.
            ObjectFactory.Current.RegisterTypeHandler(new FrameworkAccessorHandler());
            var root = Path.Combine(Path.GetTempPath(), "f4b-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            // The given fragment becomes the whole body of the sitecore element.
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore>" + p_Aldevel + "</sitecore>");
            Factory.Load(root);
            // The factory reads the config loaded just above through the host factory wrapper.
            return new AldevelIndexConfigurationFactory(new SitecoreFactoryWrapper());
        }

        [Fact]
        public void DefaultConfiguration_TakesTheNodeValuesOverTheDefaults()
        {
            var factory = LoadHost("<aldevel><defaultIndexConfiguration type=\"Aldevel.Framework.Configuration.AldevelIndexConfiguration, Aldevel.Framework\">"
                + "<farmName>farm/1</farmName><serverUrl> https://search.example.com </serverUrl><fieldsBatchSize>20</fieldsBatchSize>"
                + "<multipleValueSeparator></multipleValueSeparator><queryConfiguration type=\"Aldevel.Framework.Configuration.QueryConfiguration, Aldevel.Framework\" />"
                + "</defaultIndexConfiguration></aldevel>");

            var configuration = factory.GetDefaultConfiguration();

            // The slash in farm/1 is replaced with an underscore.
            Assert.Equal("farm_1", configuration.FarmName);
            // The spaces around the server URL are trimmed.
            Assert.Equal("https://search.example.com", configuration.ServerUrl);
            Assert.Equal(20, configuration.FieldsBatchSize);
            // An empty separator node leaves the semicolon default in place.
            Assert.Equal(";", configuration.MultipleValueSeparator);
            // There is no SiteName node, so it keeps the default, website.
            Assert.Equal("website", configuration.SiteName);
            Assert.NotNull(configuration.QueryConfiguration);
        }

        [Fact]
        public void DefaultConfiguration_WithoutItsNode_Throws()
        {
            var factory = LoadHost("<aldevel />");

            // An aldevel element with no defaultIndexConfiguration child leaves no node to build
            // the configuration from.
            Assert.Throws<ConfigurationException>(() => factory.GetDefaultConfiguration());
        }
    }
}
