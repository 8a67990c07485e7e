// Stand-in for the host's Sitecore.Analytics.Exceptions.PageEventDefinitionNotFoundException: no page event definition has the registered name.
using System;

namespace Sitecore.Analytics.Exceptions
{
  public class PageEventDefinitionNotFoundException : Exception
  {
    public PageEventDefinitionNotFoundException(string pageEventName)
      : base("Page event definition not found: " + pageEventName)
    {
    }
  }
}
