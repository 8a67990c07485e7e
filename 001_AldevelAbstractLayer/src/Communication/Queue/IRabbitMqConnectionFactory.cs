using RabbitMQ.Client;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Represents a factory of <see cref="IConnection"/>s for RabbitMq.
  /// </summary>
  public interface IRabbitMqConnectionFactory
  {
    /// <summary>
    /// Creates a connection according to this <see langword="interface"/>.
    /// </summary>
    /// <returns>An instance of <see cref="IConnection"/>.</returns>
    IConnection CreateConnection();
  }
}
