/*
 * Runs a republish or smart publish to target databases named by string, and waits for it to
 * finish.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.IndexServiceBase.Sitecore
{
  internal interface IPublisherHandler
  {
    void RepublishAndWait(IEnumerable<string> p_TargetDatabases);
    void SmartPublishAndWait(IEnumerable<string> p_TargetDatabases);
  }
}
