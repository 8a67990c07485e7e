namespace Aldevel.CloudPlatformClientBase.Exceptions
{
  /// <summary>
  /// Invalid organization template exception class.
  /// </summary>
  public class InvalidOrganizationTemplateException : AldevelCloudPlatformException
  {
    /// <summary>
    /// Ctor.
    /// </summary>
    /// <param name="p_Message">The message that describes the error.</param>
    public InvalidOrganizationTemplateException(string p_Message) : base(p_Message)
    {
    }
  }
}
