/*
 * Holds a list of profile states, starting empty, with the version set to 1 on construction.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Core.State
{
    public class SitecoreProfilesState : BaseControlState
    {
        private const int VERSION = 1;

        public List<SitecoreProfileState> Profiles { get; set; }

        public SitecoreProfilesState()
        {
            Profiles = new List<SitecoreProfileState>();
            Version = VERSION;
        }
    }
}
