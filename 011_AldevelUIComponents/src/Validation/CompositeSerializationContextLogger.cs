/*
 * Fans each call out to every wrapped logger, in array order. A child context is a new composite
 * holding each wrapped logger's own child, so all loggers follow the same nesting. An empty array
 * is accepted, and every call then does nothing. Disposing the composite disposes each wrapped
 * logger, which lets error-report contexts merge their collected warnings.
 */
using System;
using System.Linq;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Collections;

namespace Aldevel.UI.Components.Validation
{
  /// <summary>
  ///   <see cref="ISerializationContextLogger" /> implementation that allows multiple context
  ///   implementations.
  /// </summary>
  public class CompositeSerializationContextLogger : ISerializationContextLogger
  {
    private readonly ISerializationContextLogger[] m_Contexts;

    public CompositeSerializationContextLogger(params ISerializationContextLogger[] p_Contexts)
    {
      Precondition.NotNull(p_Contexts, () => p_Contexts);

      m_Contexts = p_Contexts;
    }

    /// <seealso cref="ISerializationContextLogger.CreateChildContext" />
    public ISerializationContextLogger CreateChildContext(string p_Identifier)
    {
      Precondition.NotEmpty(p_Identifier, () => p_Identifier);

      // The child composite has the same number and order of loggers as this one.
      return new CompositeSerializationContextLogger(
        m_Contexts.Select(context => context.CreateChildContext(p_Identifier)).ToArray()
      );
    }

    /// <seealso cref="ISerializationContextLogger.Dispose" />
    public void Dispose()
    {
      m_Contexts.ForEach(context => context.Dispose());
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string)" />
    public void Warn(string p_Message)
    {
      m_Contexts.ForEach(context => context.Warn(p_Message));
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string,System.Exception)" />
    public void Warn(string p_Message, Exception p_Exception)
    {
      m_Contexts.ForEach(context => context.Warn(p_Message, p_Exception));
    }
  }
}
