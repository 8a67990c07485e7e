/*
 * Makes HTTP requests that share cookies, headers, proxy, content type, user agent and a server
 * certificate check. GET, POST, PUT and DELETE each have a form that returns a string and a Raw
 * form that returns a Stream; PostAsync reports through a callback instead of a return value.
 */
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Security;

namespace Aldevel.Framework.Utils.Rest
{
  public interface IHttpClient
  {
    IList<Cookie> Cookies { get; }
    IDictionary<string, string> Headers { get; set; }
    IWebProxy Proxy { get; set; }
    string ContentType { get; set; }
    string UserAgent { get; set; }

    RemoteCertificateValidationCallback ServerCertificateValidationCallback { get; set; }

    string Get(string p_Url);

    Stream GetRaw(string p_Url);

    WebHeaderCollection Head(string p_Url);

    string Post(string p_Url, string p_Body);

    Stream PostRaw(string p_Url, string p_Body);

    void PostAsync(string p_Url, string p_Body, RequestCallbackDelegate p_RequestCallback);

    string Put(string p_Url, string p_Body);

    Stream PutRaw(string p_Url, string p_Body);

    /// <summary>
    /// Takes the body as bytes rather than as a string.
    /// </summary>
    Stream PutRaw(string p_Url, byte[] p_Body);

    string Delete(string p_Url);

    string Delete(string p_Url, string p_Body);

    Stream DeleteRaw(string p_Url);

    Stream DeleteRaw(string p_Url, string p_Body);
  }
}
