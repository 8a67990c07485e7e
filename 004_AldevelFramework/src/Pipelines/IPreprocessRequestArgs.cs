using System.Collections.Specialized;

namespace Aldevel.Framework.Pipelines
{
  /// <summary>
  /// Read-only view of the raw URL and form data of the incoming request.
  /// </summary>
  public interface IPreprocessRequestArgs
  {
    /// <summary>
    /// The raw url of the request.
    /// </summary>
    string RequestRawUrl { get; }

    /// <summary>
    /// The form collection of the request.
    /// </summary>
    NameValueCollection RequestForm { get; }
  }
}
