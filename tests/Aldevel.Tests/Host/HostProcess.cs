using System.IO;
using System.Runtime.CompilerServices;
using Aldevel.Framework.Connection;
using Sitecore.Configuration;

namespace System.Runtime.CompilerServices
{
    /// <summary>The compiler's mark of a module initializer, which .NET Framework 4.8 does not declare.</summary>
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace Aldevel.Tests.Host
{
    /// <summary>
    /// What the host process has before any test runs: a base config and its core database. The plug-in's process-wide critical
    /// error handler binds to that database on first use, and would keep failing if that first use found none; tests reset its errors.
    /// </summary>
    internal static class HostProcess
    {
        [ModuleInitializer]
        internal static void Start()
        {
            string root = Path.Combine(Path.GetTempPath(), "host-" + Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(root, "App_Config"));
            File.WriteAllText(Path.Combine(root, "App_Config", "Sitecore.config"), "<sitecore><settings /><databases><database id=\"core\" /></databases></sitecore>");
            Factory.Load(root);
            CriticalExceptionHandler.Instance.ResetDelay();
        }
    }
}
