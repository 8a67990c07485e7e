// Stand-in for the host's Sitecore.SecurityModel.SecurityDisabler: turns access checks off on this thread until disposed.
using System;

namespace Sitecore.SecurityModel
{
    public class SecurityDisabler : IDisposable
    {
        [ThreadStatic]
        private static int s_Depth;

        public SecurityDisabler()
        {
            s_Depth++;
        }

        /// <summary>True while a disabler is active on this thread.</summary>
        public static bool IsActive
        {
            get { return s_Depth > 0; }
        }

        public void Dispose()
        {
            if (s_Depth > 0) {
                s_Depth--;
            }
        }
    }
}
