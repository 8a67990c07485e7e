/*
 * Returns a wrapper over the current ASP.NET context, or null when there is no current request.
 */
namespace Aldevel.Framework.Http
{
	public class HttpContextProvider : IHttpContextProvider
	{
		public IHttpContext GetCurrent()
		{
			System.Web.HttpContext current = System.Web.HttpContext.Current;
			if (current == null)
			{
				return null;
			}
			return new HttpContext(current);
		}
	}
}
