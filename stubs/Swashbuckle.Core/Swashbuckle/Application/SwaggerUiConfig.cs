// Stand-in for Swashbuckle's Swashbuckle.Application.SwaggerUiConfig: the options of the plain UI page and the scripts it loads.
using System.Collections.Generic;
using System.Reflection;

namespace Swashbuckle.Application
{
    public class SwaggerUiConfig
    {
        internal readonly IList<string> DiscoveryPaths;
        internal readonly IDictionary<string, KeyValuePair<Assembly, string>> Scripts = new Dictionary<string, KeyValuePair<Assembly, string>>();
        internal DocExpansion Expansion = Application.DocExpansion.None;
        internal bool ShowsDiscoveryUrlSelector;
        internal bool ValidatorDisabled;

        public SwaggerUiConfig(IList<string> discoveryPaths)
        {
            DiscoveryPaths = discoveryPaths;
        }

        public void DocExpansion(DocExpansion docExpansion)
        {
            Expansion = docExpansion;
        }

        public void EnableDiscoveryUrlSelector()
        {
            ShowsDiscoveryUrlSelector = true;
        }

        /// <summary>The plain page has no validator badge; the flag is only kept.</summary>
        public void DisableValidator()
        {
            ValidatorDisabled = true;
        }

        /// <summary>The page loads the script from "ext/{resourceName}", served from the assembly's embedded resource.</summary>
        public void InjectJavaScript(Assembly resourceAssembly, string resourceName, bool isTemplate = false)
        {
            Scripts["ext/" + resourceName] = new KeyValuePair<Assembly, string>(resourceAssembly, resourceName);
        }
    }
}
