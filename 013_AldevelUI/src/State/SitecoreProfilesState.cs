/*
 * Plain state classes for profile controls: a list of named, selectable Sitecore profiles, and an
 * automatic boosting state with an enabled flag and profiles that carry extra boosting settings.
 * Both container constructors start with empty lists rather than null and set Version to 1.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.UI.State
{
	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SitecoreProfilesState : BaseControlState
    {
        private const int VERSION = 1;

        public SitecoreProfilesState()
        {
            Profiles = new List<SitecoreProfileState>();
            Version = VERSION;
        }

        public List<SitecoreProfileState> Profiles { get; set; }
    }

    public class SitecoreProfileState
    {
        public string Name { get; set; }

        public bool Selected { get; set; }
    }

	[Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AutomaticBoostingState : BaseControlState
    {
        private const int VERSION = 1;

        public AutomaticBoostingState()
        {
            Profiles = new List<ProfileState>();
            Version = VERSION;
        }

        public bool Enabled { get; set; }

        public List<ProfileState> Profiles { get; set; }
    }

    /// <summary>
    /// Extends the selectable profile with boosting values stored as raw strings; nothing here
    /// parses or checks them.
    /// </summary>
    public class ProfileState : SitecoreProfileState
    {
        public string BoostingInfluence { get; set; }

        public string BoostingWeightRange { get; set; }

        public string DominantKeysBoostingInfluence { get; set; }
    }
}
