/*
 * Supplies IJobOptionsFactory instances via one provider built at type initialization from
 * ObjectFactory.Current and a JobOptionsFactoryTypeHandler; GetInstance forwards to the base
 * class's CreateInstance, and the public constructor lets a provider use another factory or
 * handler.
 */
using Aldevel.Framework.Jobs;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
    public class JobOptionsFactoryProvider : BaseInstanceProvider<IJobOptionsFactory>
    {
        private static readonly JobOptionsFactoryProvider s_Current = new JobOptionsFactoryProvider(Aldevel.Framework.ObjectFactory.ObjectFactory.Current, new JobOptionsFactoryTypeHandler());

        public JobOptionsFactoryProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IJobOptionsFactory> p_TypeHandler) : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        public static IJobOptionsFactory GetInstance()
        {
            return s_Current.CreateInstance();
        }
    }
}
