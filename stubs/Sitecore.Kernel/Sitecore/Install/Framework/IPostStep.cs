// Stand-in for the host's Sitecore.Install.Framework.IPostStep: a step the host's package installer runs after installing a package.
using System.Collections.Specialized;

namespace Sitecore.Install.Framework
{
    public interface IPostStep
    {
        void Run(ITaskOutput output, NameValueCollection metaData);
    }
}
