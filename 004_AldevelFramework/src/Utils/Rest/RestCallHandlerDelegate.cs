/*
 * Handler signature for a REST call, given method, URI and content plus optional raw bytes, that
 * returns a string.
 */
namespace Aldevel.Framework.Utils.Rest
{
  public delegate string RestCallHandlerDelegate(string p_RequestMethod, string p_RequestUri, string p_RequestContent, byte[] p_RequestStreamContent = null);
}
