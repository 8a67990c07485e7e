/*
 * Turns a Sitecore ContentProfile into an IContentProfile through one static provider. The
 * provider is built from ObjectFactory.Current and a ContentProfileTypeHandler, and the static
 * GetInstance delegates to its CreateInstance.
 */
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.ObjectFactory;
using Sitecore.Analytics.Data;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
    public class ContentProfileProvider : BaseInstanceProvider<IContentProfile>
    {
        private static readonly ContentProfileProvider s_Current;

        static ContentProfileProvider()
        {
            // Runs once, on first use of the class, so later changes to ObjectFactory.Current do
            // not reach s_Current.
            s_Current = new ContentProfileProvider(ObjectFactory.ObjectFactory.Current, new ContentProfileTypeHandler());
        }

        /// <summary>
        /// Other instances can be made with other handlers, yet GetInstance ignores them and uses
        /// s_Current.
        /// </summary>
        public ContentProfileProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IContentProfile> p_TypeHandler) : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        public static IContentProfile GetInstance(
            ContentProfile p_ContentProfile)
        {
            return s_Current.CreateInstance(p_ContentProfile);
        }
    }
}
