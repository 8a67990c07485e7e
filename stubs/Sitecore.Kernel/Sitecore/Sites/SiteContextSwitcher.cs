// Stand-in for the host's Sitecore.Sites.SiteContextSwitcher: makes a site the context site of this thread until disposed.
using System;

namespace Sitecore.Sites
{
    public class SiteContextSwitcher : IDisposable
    {
        [ThreadStatic]
        private static SiteContext s_CurrentValue;

        private readonly SiteContext m_Previous;

        public SiteContextSwitcher(SiteContext site)
        {
            m_Previous = s_CurrentValue;
            s_CurrentValue = site;
        }

        public static SiteContext CurrentValue => s_CurrentValue;

        public void Dispose()
        {
            s_CurrentValue = m_Previous;
        }
    }
}
