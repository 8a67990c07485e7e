/*
 * Wraps a serialization context logger and mirrors its nesting. Each child context wraps the
 * logger's child for the same identifier. Dispose forwards to the logger, which for nested
 * error-report loggers is what moves the collected warnings into the parent report.
 */
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.Validation
{
  /// <summary>
  ///   Simple implementation that wraps an <see cref="ISerializationContextLogger" />.
  /// </summary>
  public class SerializationContext : ISerializationContext
  {
    public ISerializationContextLogger Logger { get; private set; }

    public SerializationContext(ISerializationContextLogger p_SerializationContextLogger)
    {
      Precondition.NotNull(p_SerializationContextLogger, () => p_SerializationContextLogger);

      Logger = p_SerializationContextLogger;
    }

    /// <seealso cref="ISerializationContext.CreateChildContext" />
    public ISerializationContext CreateChildContext(string p_Identifier)
    {
      // Empty identifiers are rejected before any logger creates a child.
      Precondition.NotEmpty(p_Identifier, () => p_Identifier);

      return new SerializationContext(Logger.CreateChildContext(p_Identifier));
    }

    /// <seealso cref="ISerializationContext.Dispose" />
    public void Dispose()
    {
      Logger.Dispose();
    }
  }
}
