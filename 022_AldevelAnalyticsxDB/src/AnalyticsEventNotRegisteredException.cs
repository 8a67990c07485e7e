using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Analytics.xDB
{
  /// <summary>
  /// Exception raised when an analytics event is not registered in sitecore.
  /// </summary>
  public class AnalyticsEventNotRegisteredException : AldevelSearchProviderException
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="AnalyticsEventNotRegisteredException"/> class.
    /// </summary>
    /// <param name="p_Message">The info.</param>
    public AnalyticsEventNotRegisteredException( string p_Message ) : base( p_Message )
    {
    }
  }
}
