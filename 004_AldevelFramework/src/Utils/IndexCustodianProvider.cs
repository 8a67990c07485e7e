/*
 * Hands out IIndexCustodian instances through one provider created at type initialization from
 * ObjectFactory.Current and an IndexCustodianTypeHandler; GetInstance forwards to the base class's
 * CreateInstance.
 */
using Aldevel.Framework.ContentSearch;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
    public class IndexCustodianProvider : BaseInstanceProvider<IIndexCustodian>
    {
        private static readonly IndexCustodianProvider s_Current = new IndexCustodianProvider(ObjectFactory.ObjectFactory.Current, new IndexCustodianTypeHandler());

        /// <summary>
        /// Public, so a provider can also be built with another factory or handler.
        /// </summary>
        public IndexCustodianProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IIndexCustodian> p_TypeHandler) : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        public static IIndexCustodian GetInstance()
        {
            return s_Current.CreateInstance();
        }
    }
}
