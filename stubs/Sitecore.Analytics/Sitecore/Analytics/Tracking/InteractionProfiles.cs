// Stand-in for the profiles of the host's current interaction: the scored profiles by name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.Analytics.Tracking
{
  public class InteractionProfiles
  {
    private readonly Dictionary<string, Profile> m_Profiles = new Dictionary<string, Profile>(StringComparer.OrdinalIgnoreCase);

    /// <summary>The named profile, made empty on first use.</summary>
    public Profile this[string profileName]
    {
      get
      {
        if (!m_Profiles.TryGetValue(profileName, out var profile))
        {
          m_Profiles[profileName] = profile = new Profile { ProfileName = profileName };
        }
        return profile;
      }
    }

    public IEnumerable<string> GetProfileNames() => m_Profiles.Keys.ToList();
  }
}
