// Stand-in for the host's Sitecore.XConnect.Event: an interaction event of a given definition at a given time.
using System;

namespace Sitecore.XConnect
{
  public class Event
  {
    public Event(Guid definitionId, DateTime timestamp)
    {
      Id = Guid.NewGuid();
      DefinitionId = definitionId;
      Timestamp = timestamp;
    }

    public Guid Id { get; set; }

    public Guid DefinitionId { get; }

    public DateTime Timestamp { get; }
  }
}
