// Stand-in for a page event definition of the host's marketing definitions, made from its definition item.
using System;

namespace Sitecore.Marketing.Definitions.PageEvents
{
  public class PageEventDefinition : IPageEventDefinition
  {
    public PageEventDefinition(Guid id, string name)
    {
      Id = id;
      Name = name;
    }

    public Guid Id { get; }

    public string Name { get; }
  }
}
