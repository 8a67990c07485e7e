/*
 * Sends warnings to an ILogger, each prefixed with this context's identifier path. Children extend
 * the path with " > ". For example, a root "Search" with child "PageSize" and warning "Invalid"
 * logs "Search > PageSize > Invalid". Messages are written at once, so Dispose has nothing to
 * flush.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;

namespace Aldevel.UI.Components.Validation
{
  /// <summary>
  ///   <see cref="ISerializationContextLogger" /> implementation that logs all warnings in an <see cref="ILogger" />.
  /// </summary>
  public class LoggerSerializationContextLogger : ISerializationContextLogger
  {
    private readonly string  m_Identifier;
    private readonly ILogger m_Logger;

    public LoggerSerializationContextLogger(string p_Identifier, ILogger p_Logger)
    {
      Precondition.NotEmpty(p_Identifier, () => p_Identifier);
      Precondition.NotNull(p_Logger, () => p_Logger);

      m_Identifier = p_Identifier;
      m_Logger = p_Logger;
    }

    /// <seealso cref="ISerializationContextLogger.CreateChildContext" />
    public ISerializationContextLogger CreateChildContext(string p_Identifier)
    {
      Precondition.NotEmpty(p_Identifier, () => p_Identifier);

      // The child shares the same ILogger; only the prefix grows.
      return new LoggerSerializationContextLogger(string.Format("{0} > {1}", m_Identifier, p_Identifier), m_Logger);
    }

    /// <seealso cref="ISerializationContextLogger.Dispose" />
    public void Dispose()
    {
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string)" />
    public void Warn(string p_Message)
    {
      m_Logger.Warn(string.Format("{0} > {1}", m_Identifier, p_Message));
    }

    /// <seealso cref="ISerializationContextLogger.Warn(string,System.Exception)" />
    public void Warn(string p_Message, Exception p_Exception)
    {
      // The exception is passed unchanged to the logger, so its full details are left to that
      // logger.
      m_Logger.Warn(string.Format("{0} > {1}", m_Identifier, p_Message), p_Exception);
    }
  }
}
