/*
 * Declares disposable serialization contexts that expose a logger and create child contexts by
 * identifier; loggers also create children and record warnings, with or without an exception.
 */
using System;

namespace Aldevel.UI.Components.Validation
{
  public interface ISerializationContextLogger : IDisposable
  {
    ISerializationContextLogger CreateChildContext(string p_Identifier);
    void Warn(string p_Message);
    void Warn(string p_Message, Exception p_Exception);
  }

  public interface ISerializationContext : IDisposable
  {
    ISerializationContextLogger Logger { get; }
    ISerializationContext CreateChildContext(string p_Identifier);
  }
}
