// Stand-in for the host's Sitecore.Analytics.Tracking.Profile: a profile scored in the interaction and the pattern it matches.
using System;

namespace Sitecore.Analytics.Tracking
{
  public class Profile
  {
    public string ProfileName { get; set; }

    public Guid PatternId { get; set; }

    public string PatternLabel { get; set; }
  }
}
