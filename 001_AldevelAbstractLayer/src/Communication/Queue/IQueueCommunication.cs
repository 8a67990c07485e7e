using System;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Represents a means of communication to a CES messaging system.
  /// </summary>
  public interface IQueueCommunication : IDisposable
  {
    /// <summary>
    /// Connects and configures a communication channel with the CES server.
    /// </summary>
    void Connect();

    /// <summary>
    /// Pushes the specified object.
    /// </summary>
    /// <param name="p_Object">The object.</param>
    /// <param name="p_ObjectType">The object type.</param>
    void Push<T>(T p_Object, QueueObjects p_ObjectType);
  }
}
