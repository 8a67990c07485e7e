// Stand-in for the host's Sitecore.Analytics.Tracking.Contact: the tracked visitor.
using System;

namespace Sitecore.Analytics.Tracking
{
  public class Contact
  {
    public Guid ContactId { get; } = Guid.NewGuid();
  }
}
