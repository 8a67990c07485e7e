using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using RabbitMQ.Client;

namespace Aldevel.AbstractLayer.Communication.Queue
{
  /// <summary>
  /// Class that handles the communication with a RabbitMQ messaging server.
  /// </summary>
  public class RabbitMqConnectionFactory : IRabbitMqConnectionFactory
  {
    #region Fields

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// The connection is static and shared by every factory instance, whatever address each was
    /// created with; the first open one is reused.
    /// </summary>
    private static IConnection s_Connection ;
    private static readonly object s_Lock = new object();
    private readonly ConnectionFactory m_ConnectionFactory;


    #endregion Fields

    #region Constructors

    public RabbitMqConnectionFactory(string p_ServerAddress)
    {
      s_Logger.TraceEntering("RabbitMqConnectionFactory");
      Precondition.NotEmpty(p_ServerAddress, () => p_ServerAddress);


      m_ConnectionFactory = new RabbitMQ.Client.ConnectionFactory { Uri = new System.Uri(p_ServerAddress) };

      s_Logger.TraceExiting("RabbitMqConnectionFactory");
    }

    #endregion Constructors

    #region Methods

    public IConnection CreateConnection()
    {
      return EnsureConnection(() => m_ConnectionFactory.CreateConnection());
    }

    private static bool IsConnectionReady()
    {
      return s_Connection != null && s_Connection.IsOpen;
    }

    private static IConnection EnsureConnection(System.Func<IConnection> p_CreateConnectionDelegate)
    {
      // Double-checked locking: the open connection is returned without taking the lock, and the
      // check is repeated inside it so only one thread creates a connection.
      if (!IsConnectionReady())
      {
        // Optimization to avoid a lock when a connection has already been created
        lock (s_Lock)
        {
          // Re-check the condition to see if a connection hasn't been created while waiting for the lock
          if (!IsConnectionReady())
          {
            s_Connection = p_CreateConnectionDelegate();
          }
        }
      }
      // Read again here outside the lock, so it may already have closed or been replaced by
      // another thread.
      return s_Connection;
    }

    #endregion Methods
  }
}
