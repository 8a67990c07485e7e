// Stand-in for the host's Sitecore.XConnect.Schema.XdbModel: a built xConnect model, its event types and the models it references.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sitecore.XConnect.Schema
{
  public class XdbModel
  {
    public XdbModel(string name, XdbModelVersion version, IEnumerable<Type> eventTypes, IEnumerable<XdbModel> referencedModels)
    {
      Name = name;
      Version = version;
      EventTypes = eventTypes.ToList().AsReadOnly();
      ReferencedModels = referencedModels.ToList().AsReadOnly();
    }

    public string Name { get; }

    public XdbModelVersion Version { get; }

    public string FullName => Name + ", " + Version;

    public IReadOnlyList<Type> EventTypes { get; }

    public IReadOnlyList<XdbModel> ReferencedModels { get; }

    /// <summary>True when the type is defined by this model or by one it references.</summary>
    public bool Knows(Type type) => EventTypes.Contains(type) || ReferencedModels.Any(model => model.Knows(type));
  }
}
