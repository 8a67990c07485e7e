// Stand-in for the host's Sitecore.Shell.Framework.History: the shell's last used values, kept in memory for the process.
namespace Sitecore.Shell.Framework
{
    public static class History
    {
        public static string Template { get; set; }
    }
}
