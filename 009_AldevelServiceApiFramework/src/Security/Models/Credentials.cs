namespace Aldevel.Service.Api.Framework.Security.Models
{
  /// <summary>
  /// User name and password sent in the request headers.
  /// </summary>
  public class Credentials
  {
    public string Username { get; private set; }
    public string Password { get; private set; }

    public Credentials(string p_Username, string p_Password)
    {
      Username = p_Username;
      Password = p_Password;
    }
  }
}
