/*
 * Hands out content search configuration settings through a lazily created provider. The provider
 * is bound to the current object factory and the matching type handler, and each GetInstance call
 * asks it for a new instance.
 */
using System;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.ContentSearch
{
    public class ContentSearchConfigurationSettingsProvider : BaseInstanceProvider<IContentSearchConfigurationSettings>
    {
        internal ContentSearchConfigurationSettingsProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IContentSearchConfigurationSettings> p_TypeHandler) : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        /// <summary>
        /// Created on the first GetInstance call, so ObjectFactory.Current is read at that moment
        /// rather than when the type loads.
        /// </summary>
        private static readonly Lazy<ContentSearchConfigurationSettingsProvider> s_Provider = new Lazy<ContentSearchConfigurationSettingsProvider>(() => new ContentSearchConfigurationSettingsProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current, new ContentSearchConfigurationSettingsTypeHandler()));

        public static IContentSearchConfigurationSettings GetInstance()
        {
            return s_Provider.Value.CreateInstance();
        }

    }
}
