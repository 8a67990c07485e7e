/*
 * Turns Sitecore ContentProfileKeyData into IContentProfileKey instances through one shared
 * provider. The static constructor builds that provider from the current object factory and a
 * ContentProfileKeyTypeHandler, and the static GetInstance passes its argument to the provider's
 * CreateInstance.
 */
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.ObjectFactory;
using Sitecore.Analytics.Data;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
    public class ContentProfileKeyProvider : BaseInstanceProvider<IContentProfileKey>
    {
        /// <summary>
        /// Built only once, so it keeps whatever ObjectFactory.Current returned when this class was
        /// first used.
        /// </summary>
        private static readonly ContentProfileKeyProvider s_Current;

        static ContentProfileKeyProvider()
        {
            s_Current = new ContentProfileKeyProvider(ObjectFactory.ObjectFactory.Current, new ContentProfileKeyTypeHandler());
        }

        /// <summary>
        /// Public, so other factory and handler pairs can be built, but GetInstance always goes
        /// through s_Current.
        /// </summary>
        public ContentProfileKeyProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IContentProfileKey> p_TypeHandler) : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        public static IContentProfileKey GetInstance(
            ContentProfileKeyData p_ContentProfileKeyData)
        {
            return s_Current.CreateInstance(p_ContentProfileKeyData);
        }
    }
}
