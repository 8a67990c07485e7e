using System;

namespace Aldevel.Search.Api.Proxy
{
  /// <summary>
  /// Represents an error that occurs when the <see cref="ProxyConfiguration"/> class is invalid.
  /// </summary>
  public class ProxyConfigurationException : ArgumentException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="ProxyConfigurationException"/> class.
    /// </summary>
    /// <param name="p_Message">The exception message.</param>
    public ProxyConfigurationException(String p_Message) : base(p_Message) {}
  }
}
