/*
 * Turns an exception of type TException into an HTTP reply; the in modifier lets an Exception
 * factory stand in for narrower types.
 */
using System;
using System.Net.Http;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.Framework.Exceptions.Factory
{
  public interface IHttpResponseMessageFactory<in TException> where TException : System.Exception
  {
    HttpResponseMessage Create(TException p_Exception, IHttpRequestMessage p_Request);
  }
}
