using System;
using System.IO;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Class used to communicate with a RabbitMQ messaging server.
  /// </summary>
  public class QueueCommunication : IQueueCommunication, IDisposable
  {
    #region Fields

    /// <summary>
    /// Logger named after the declaring type.
    /// </summary>
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly IRabbitMqCommunication m_RabbitMqCommunication;
    private readonly ISerializer m_Serializer;

    #endregion Fields

    #region Constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="QueueCommunication"/> class.
    /// </summary>
    /// <param name="p_Serializer"> The serializer used to transmit objects. </param>
    /// <param name="p_RabbitMqCommunication"> The Rabbit MQ communication. </param>
    public QueueCommunication(ISerializer p_Serializer,
                              IRabbitMqCommunication p_RabbitMqCommunication)
    {
      s_Logger.TraceEntering("QueueCommunication");
      Precondition.NotNull(p_RabbitMqCommunication, () => p_RabbitMqCommunication);
      Precondition.NotNull(p_Serializer, () => p_Serializer);

      m_Serializer = p_Serializer;
      m_RabbitMqCommunication = p_RabbitMqCommunication;

      s_Logger.TraceExiting("QueueCommunication");
    }

    #endregion Constructors

    #region Methods

    public void Connect()
    {
      s_Logger.TraceEntering("Connect");
      Precondition.NotNull(m_RabbitMqCommunication, () => m_RabbitMqCommunication);

      s_Logger.Debug("Connecting to the queue");
      m_RabbitMqCommunication.Connect();

      s_Logger.TraceExiting("Connect");
    }

    /// <summary>
    /// Publishes the specified string to the queue.
    /// </summary>
    /// <param name="p_Object"> The object to push. </param>
    /// <param name="p_ObjectType"> The type of the object to push in the queue. </param>
    /// <typeparam name="T"> Type of the object to publish. </typeparam>
    public void Push<T>(T p_Object, QueueObjects p_ObjectType)
    {
      s_Logger.TraceEntering("Push");
      Precondition.NotNull(p_Object, () => p_Object);
      Precondition.NotNull(p_ObjectType, () => p_ObjectType);

      // The serializer output is buffered in full so it can be handed to the broker as a single
      // byte array.
      using (var memoryStream = new MemoryStream())
      {
        m_Serializer.SerializeToStream(memoryStream, p_Object);
        // Encryption and reconnection are handled by the RabbitMQ layer, not here.
        m_RabbitMqCommunication.Push(memoryStream.ToArray(), p_ObjectType);
      }

      s_Logger.TraceExiting("Push");

    }


    /// <summary>
    /// Disposing this object disposes the shared RabbitMQ communication it was given.
    /// </summary>
    public void Dispose()
    {
      if (m_RabbitMqCommunication != null)
      {
        m_RabbitMqCommunication.Dispose();
      }
    }

    #endregion Methods
  }
}
