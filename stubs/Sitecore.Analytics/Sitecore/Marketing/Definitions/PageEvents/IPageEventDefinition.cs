// Stand-in for the host's Sitecore.Marketing.Definitions.PageEvents.IPageEventDefinition: a page event definition of the marketing definitions.
using System;

namespace Sitecore.Marketing.Definitions.PageEvents
{
  public interface IPageEventDefinition
  {
    Guid Id { get; }

    string Name { get; }
  }
}
