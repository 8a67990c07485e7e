/*
 * State of an automatic boosting control: an enabled flag and per-profile boosting settings, with
 * the profile list starting empty and the version set to 1.
 */
using System.Collections.Generic;

namespace Aldevel.UI.Core.State
{
    public class AutomaticBoostingState : BaseControlState
    {
        private const int VERSION = 1;

        public bool Enabled { get; set; }
        public List<ProfileState> Profiles { get; set; }

        public AutomaticBoostingState()
        {
            Profiles = new List<ProfileState>();
            Version = VERSION;
        }
    }
}
