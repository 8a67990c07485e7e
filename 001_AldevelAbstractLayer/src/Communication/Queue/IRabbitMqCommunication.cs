using System;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Represents a queue communication relying on RabbitMq.
  /// </summary>
  public interface IRabbitMqCommunication : IDisposable
  {
    /// <summary>
    /// Pushes the specified object.
    /// </summary>
    void Push(byte[] p_Object, QueueObjects p_ObjectType);

    /// <summary>
    /// Connects and configures a communication channel over RabbitMq.
    /// </summary>
    void Connect();
  }
}
