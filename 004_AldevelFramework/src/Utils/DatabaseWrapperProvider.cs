/*
 * Wraps a Sitecore Database as an IDatabaseWrapper through one static provider. The static
 * constructor builds that provider from ObjectFactory.Current and a DatabaseTypeHandler, and
 * GetInstance delegates to its CreateInstance.
 */
using Aldevel.Framework.Databases;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Sitecore.Data;

namespace Aldevel.Framework.Utils
{
    public class DatabaseWrapperProvider : BaseInstanceProvider<IDatabaseWrapper>
    {
        private static readonly DatabaseWrapperProvider s_Current;

        /// <summary>
        /// Runs once on first use, so the factory captured here is the one ObjectFactory.Current
        /// held at that moment.
        /// </summary>
        static DatabaseWrapperProvider()
        {
            s_Current = new DatabaseWrapperProvider(
                ObjectFactory.ObjectFactory.Current,
                new DatabaseTypeHandler());
        }

        /// <summary>
        /// Protected, so only subclasses can build another provider; GetInstance still uses
        /// s_Current.
        /// </summary>
        protected DatabaseWrapperProvider(
            IObjectFactory p_ObjectFactory,
            ICreateInstanceTypeHandler<IDatabaseWrapper> p_TypeHandler)
            : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        public static IDatabaseWrapper GetInstance(
            Database p_Database)
        {
            return s_Current.CreateInstance(p_Database);
        }
    }
}
