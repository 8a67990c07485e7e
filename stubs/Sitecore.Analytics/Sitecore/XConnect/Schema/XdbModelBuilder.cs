// Stand-in for the host's Sitecore.XConnect.Schema.XdbModelBuilder: collects event types and referenced models, then checks and builds the model.
using System;
using System.Collections.Generic;

namespace Sitecore.XConnect.Schema
{
  public class XdbModelBuilder
  {
    private readonly string m_Name;
    private readonly XdbModelVersion m_Version;
    private readonly List<Type> m_EventTypes = new List<Type>();
    private readonly List<XdbModel> m_References = new List<XdbModel>();

    public XdbModelBuilder(string modelName, XdbModelVersion version)
    {
      m_Name = modelName;
      m_Version = version;
    }

    public void ReferenceModel(XdbModel model) => m_References.Add(model ?? throw new ArgumentNullException(nameof(model)));

    public void DefineEventType<T>(bool isAbstract) where T : Event
    {
      if (m_EventTypes.Contains(typeof(T)))
      {
        throw new InvalidOperationException("Event type " + typeof(T).FullName + " is already defined in model " + m_Name + ".");
      }
      m_EventTypes.Add(typeof(T));
    }

    /// <summary>Each defined type's base type must be defined in this model or a referenced one.</summary>
    public XdbModel BuildModel()
    {
      var model = new XdbModel(m_Name, m_Version, m_EventTypes, m_References);
      foreach (var type in m_EventTypes)
      {
        if (!model.Knows(type.BaseType))
        {
          throw new InvalidOperationException("Base type " + type.BaseType.FullName + " of " + type.FullName + " is not defined in model " + m_Name + " nor in a referenced model.");
        }
      }
      return model;
    }
  }
}
