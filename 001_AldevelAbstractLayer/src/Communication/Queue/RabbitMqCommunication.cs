/*
 * Publishes byte payloads, encrypted first, to one durable named queue. Connect gets a connection
 * from the factory only when the current one is not open, opens a channel on it when needed, and
 * declares the queue each time. Push calls Connect when the channel is not open, so a prior
 * Connect is not required. Dispose closes only the channel; the connection, which the factory
 * keeps as one static instance, stays open.
 */
using System;
using System.Reflection;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using RabbitMQ.Client;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Class that handles the actual communication with a RabbitMQ messaging server.
  /// </summary>
  public class RabbitMqCommunication : IRabbitMqCommunication, IDisposable
  {
    #region Fields
    
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private const string DEFAULT_EXCHANGE_KEY = "";

    private IConnection m_Connection;
    private IModel m_Model;

    private readonly string m_QueueName;
    private readonly IEncrypter m_Encrypter;
    private readonly IRabbitMqConnectionFactory m_RabbitMqConnectionFactory;

    #endregion Fields

    #region Constructors

    public RabbitMqCommunication(string p_QueueName, IEncrypter p_Encrypter, IRabbitMqConnectionFactory p_RabbitMqConnectionFactory)
    {
      s_Logger.TraceEntering("RabbitMqCommunication");
      Precondition.NotEmpty(p_QueueName, () => p_QueueName);
      Precondition.NotNull(p_RabbitMqConnectionFactory, () => p_RabbitMqConnectionFactory);
      Precondition.NotNull(p_Encrypter, () => p_Encrypter);

      m_QueueName = p_QueueName;
      m_Encrypter = p_Encrypter;
      m_RabbitMqConnectionFactory = p_RabbitMqConnectionFactory;
      s_Logger.TraceExiting("RabbitMqCommunication");
    }


    /// <summary>
    /// Runs Dispose when the object was never disposed explicitly, so the channel is still closed.
    /// </summary>
    ~RabbitMqCommunication()
    {
      Dispose();
      GC.SuppressFinalize(this);
    }

    #endregion Constructors

    #region Methods

    public void Connect()
    {
      s_Logger.TraceEntering("Connect");
      Precondition.NotNull(m_RabbitMqConnectionFactory, () => m_RabbitMqConnectionFactory);

      // The factory may hand back the same shared connection that other instances already use.
      if (!IsConnectionReady())
      {
        m_Connection = m_RabbitMqConnectionFactory.CreateConnection();
      }

      // A reused connection can carry a closed channel, so a new channel is opened on it.
      if (!IsModelReady())
      {
        m_Model = m_Connection.CreateModel();
      }

      // Declares the queue as durable, not exclusive and not auto-deleted. Declaring it again with
      // the same arguments leaves an existing queue as it is.
      m_Model.QueueDeclare(m_QueueName, true, false, false, null);
      s_Logger.TraceExiting("Connect");
    }

    public void Dispose()
    {
      if (m_Model != null)
      {
        if (m_Model.IsOpen)
        {
          m_Model.Close();
        }
        m_Model.Dispose();
      }
    }

    /// <summary>
    /// Publishes the specified string to the queue.
    /// </summary>
    /// <param name="p_Object"> The object to push. </param>
    /// <param name="p_ObjectType"> Type of the object. </param>
    public void Push(byte[] p_Object, QueueObjects p_ObjectType)
    {
      s_Logger.TraceEntering("Push");
      Precondition.NotNull(p_Object, () => p_Object);
      Precondition.NotNull(p_ObjectType, () => p_ObjectType);

      s_Logger.Debug("Pushing {0}", p_Object);

      // Encrypts before the connection check, so the broker only ever receives the encrypted
      // bytes.
      byte[] encryptedMessage = m_Encrypter.EncryptData(p_Object);

      if (!IsModelReady())
      {
        Connect();
      }

      IBasicProperties properties = m_Model.CreateBasicProperties();
      // A persistent message in a durable queue is kept by the broker across restarts. Type
      // carries the QueueObjects name, so consumers can tell payload kinds apart.
      properties.SetPersistent(true);
      properties.Type = p_ObjectType.ToString();

      // The queue name is passed as the routing key, with the DEFAULT_EXCHANGE_KEY constant as the
      // exchange.
      m_Model.BasicPublish(DEFAULT_EXCHANGE_KEY, m_QueueName, properties, encryptedMessage);
      s_Logger.TraceExiting("Push");

    }


    private bool IsConnectionReady()
    {
      return m_Connection != null && m_Connection.IsOpen;
    }

    private bool IsModelReady()
    {
      return m_Model != null && m_Model.IsOpen;
    }

    #endregion Methods
  }
}
