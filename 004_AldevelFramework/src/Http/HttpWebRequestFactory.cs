/*
 * Creates wrapped outbound requests. A URI whose scheme yields no HttpWebRequest, such as file:,
 * fails the cast.
 */
using Aldevel.Framework.CNL;
using System;
using System.Net;

namespace Aldevel.Framework.Http
{
	public class HttpWebRequestFactory : IHttpWebRequestFactory
	{
		public IHttpWebRequest Create(Uri p_Uri)
		{
			Precondition.NotNull(p_Uri, () => () => p_Uri);
			return new HttpWebRequest((System.Net.HttpWebRequest)System.Net.WebRequest.Create(p_Uri));
		}
	}
}
