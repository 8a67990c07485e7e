using System;

namespace Aldevel.Service.Api.Framework.Security.Exceptions
{
  /// <summary>
  /// The user is known but lacks the required role; answered with 403.
  /// </summary>
  public class InsufficientPermissionsException : Exception
  {
    public InsufficientPermissionsException(string p_Message) : base(p_Message)
    {
    }
  }
}
