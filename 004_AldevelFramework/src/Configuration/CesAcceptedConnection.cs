namespace Aldevel.Framework.Configuration
{
  /// <summary>
  /// Class that contains the custom elements in the acceptedConnection node.
  /// </summary>
  public class CesAcceptedConnection
  {
    /// <summary>
    /// Gets or sets the component.
    /// </summary>
    /// <value>
    /// The connection component.
    /// </value>
    public CesComponentType ConnectionComponent { get; set; }

    /// <summary>
    /// Gets or sets the connection port.
    /// </summary>
    /// <value>
    /// The connection port.
    /// </value>
    public int ConnectionPort { get; set; }

    /// <summary>
    /// Gets or sets the type of the connection.
    /// </summary>
    /// <value>
    /// The type of the connection.
    /// </value>
    public CesConnectionType ConnectionType { get; set; }
  }
}
