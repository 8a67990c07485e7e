/*
 * Creates an IHttpWebRequest for a URI.
 */
using System;

namespace Aldevel.Framework.Http
{
    public interface IHttpWebRequestFactory
    {
        IHttpWebRequest Create(Uri p_Uri);
    }
}
