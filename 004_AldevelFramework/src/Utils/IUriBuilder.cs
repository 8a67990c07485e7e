/*
 * Accumulates a URI by appending path segments and query parameters, and exposes the result
 * through Uri.
 */
namespace Aldevel.Framework.Utils
{
  public interface IUriBuilder
  {
    string Uri { get; }

    void AddQueryParameter(string p_ParameterName, string p_ParameterValue);

    void AppendToPath(string p_RelativePath);
  }
}
