/*
 * Wraps Sitecore HttpRequestArgs as IHttpRequestArgs through a single static provider. The
 * provider is built from ObjectFactory.Current and an HttpRequestArgsTypeHandler, and GetInstance
 * hands each argument to that provider's CreateInstance.
 */
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Pipelines;
using Sitecore.Pipelines.HttpRequest;

namespace Aldevel.Framework.Utils
{
    public class HttpRequestArgsProvider : BaseInstanceProvider<IHttpRequestArgs>
    {
        private static readonly HttpRequestArgsProvider s_Current;

        /// <summary>
        /// Executed once, when the class is first touched, so the object factory is read only at
        /// that point.
        /// </summary>
        static HttpRequestArgsProvider()
        {
            s_Current = new HttpRequestArgsProvider(
                ObjectFactory.ObjectFactory.Current,
                new HttpRequestArgsTypeHandler());
        }

        /// <summary>
        /// Protected, so outside code cannot build a second provider; every GetInstance call shares
        /// s_Current.
        /// </summary>
        protected HttpRequestArgsProvider(
            IObjectFactory p_ObjectFactory,
            ICreateInstanceTypeHandler<IHttpRequestArgs> p_TypeHandler)
            : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        public static IHttpRequestArgs GetInstance(
            HttpRequestArgs p_HttpRequestArgs)
        {
            return s_Current.CreateInstance(p_HttpRequestArgs);
        }
    }
}
