// Stand-in for Swashbuckle's Swashbuckle.Application.VersionInfoBuilder: collects the documented versions and their titles.
using System.Collections.Generic;
using Swashbuckle.Swagger;

namespace Swashbuckle.Application
{
    public class VersionInfoBuilder
    {
        internal readonly IDictionary<string, Info> Versions = new Dictionary<string, Info>();

        public Info Version(string version, string title)
        {
            var info = new Info { version = version, title = title };
            Versions[version] = info;
            return info;
        }
    }
}
