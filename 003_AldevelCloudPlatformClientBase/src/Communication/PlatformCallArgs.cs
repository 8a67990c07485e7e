namespace Aldevel.CloudPlatformClientBase.Communication
{
  /// <summary>
  /// Class manages the communication between the <see cref="CloudPlatformClient"/> and <see cref="CloudPlatformPipelineManager"/> when calling the cloud platform apis.
  /// </summary>
  internal class PlatformCallArgs
  {
    public string RequestMethod { get; set; }
    public string RequestUri { get; set; }
    public string RequestContent { get; set; }
    public byte[] RequestStreamContent { get; set; }

    /// <summary>
    /// No arguments are checked; a call may carry text content, byte content, both or neither.
    /// </summary>
    public PlatformCallArgs(string p_RequestMethod, string p_RequestUri, string p_RequestContent, byte[] p_RequestStreamContent)
    {
      RequestMethod = p_RequestMethod;
      RequestUri = p_RequestUri;
      RequestContent = p_RequestContent;
      RequestStreamContent = p_RequestStreamContent;
    }
  }
}
