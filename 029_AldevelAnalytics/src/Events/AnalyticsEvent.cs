/*
 * Plain data carrier for one analytics event: device, language, search interface and hub, response
 * time, Sitecore item id and a free-form custom metadata map.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Analytics.Events
{
  public class AnalyticsEvent
  {
    public IDictionary<string, object> CustomMetadatas { get; set; }

    public string Device { get; set; }

    public string Language { get; set; }

    public string SearchInterface { get; set; }

    public string SearchHub { get; set; }

    public int ResponseTime { get; set; }

    public Guid SitecoreItemId { get; set; }
  }
}
