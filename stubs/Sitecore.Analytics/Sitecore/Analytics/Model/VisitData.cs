// Stand-in for the host's Sitecore.Analytics.Model.VisitData: the stored facts of one visit (interaction).
using System;

namespace Sitecore.Analytics.Model
{
  public class VisitData
  {
    public Guid InteractionId { get; set; } = Guid.NewGuid();

    public DateTime StartDateTime { get; set; } = DateTime.UtcNow;

    public DateTime EndDateTime { get; set; }

    public int TrafficType { get; set; }

    public string UserAgent { get; set; }

    public Guid? CampaignId { get; set; }

    public string SiteName { get; set; }

    public string Referrer { get; set; }

    public string ReferringSite { get; set; }

    public int Value { get; set; }

    public int VisitPageCount { get; set; }

    public Guid? LocationId { get; set; }

    public byte[] Ip { get; set; }
  }
}
