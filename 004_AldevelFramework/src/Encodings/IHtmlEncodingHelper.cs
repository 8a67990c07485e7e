/*
 * Determines text encodings: one from an HTTP response on the server side, and one from HTML
 * content in a memory stream given a starting encoding.
 */
using System.IO;
using System.Text;
using Aldevel.Framework.Http;

namespace Aldevel.Framework.Encodings
{
    public interface IHtmlEncodingHelper
    {
        Encoding GetServerEncoding(IHttpWebResponse p_Response);
        Encoding GetHtmlEncoding(MemoryStream p_MemoryStream, Encoding p_Encoding);
    }
}
