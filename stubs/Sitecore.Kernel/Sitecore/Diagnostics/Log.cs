// Stand-in for the host's Sitecore.Diagnostics.Log: the host's log; audit entries go to the trace output here.
namespace Sitecore.Diagnostics
{
    public static class Log
    {
        public static void Audit(object owner, string format, params string[] parameters)
        {
            System.Diagnostics.Trace.WriteLine("AUDIT (" + owner?.GetType().Name + "): " + string.Format(format, parameters));
        }
    }
}
