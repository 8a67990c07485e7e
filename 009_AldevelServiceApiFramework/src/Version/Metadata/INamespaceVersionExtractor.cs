/*
 * Contract for reading an integer version number out of a namespace string.
 */
namespace Aldevel.Service.Api.Framework.Version.Metadata
{
  public interface INamespaceVersionExtractor
  {
    int Extract(string p_Namespace);
  }
}
