using System;

namespace Aldevel.Service.Api.Framework.Routes.Attributes
{
  /// <summary>
  /// Marks an action that answers without credentials; actions are secured otherwise.
  /// </summary>
  [AttributeUsage(AttributeTargets.Method)]
  public class NotSecured : Attribute
  {
  }
}
