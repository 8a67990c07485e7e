using System;

namespace Aldevel.Service.Api.Framework.Security.Exceptions
{
  /// <summary>
  /// The credentials are wrong, or no user is logged in; answered with 401.
  /// </summary>
  public class InvalidCredentialsException : Exception
  {
    public InvalidCredentialsException(string p_Message) : base(p_Message)
    {
    }
  }
}
