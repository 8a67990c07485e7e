// Stand-in for the host's Sitecore.Install.Framework.ITaskOutput: where an installation step writes its messages.
namespace Sitecore.Install.Framework
{
    public interface ITaskOutput
    {
    }
}
