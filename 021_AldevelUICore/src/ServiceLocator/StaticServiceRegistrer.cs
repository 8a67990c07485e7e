/*
 * Process-wide access point to a single service registrer, created on first use by registering the
 * UI dependencies into a new ServiceRegistrer.
 */
using System;
using Aldevel.Framework.ServiceLocator;
using Aldevel.UI.Core.Dependencies;

namespace Aldevel.UI.Core.ServiceLocator
{
    public static class StaticServiceRegistrer
    {
        /// <summary>
        /// A Lazy built from a factory uses ExecutionAndPublication, so creation runs once even
        /// under concurrent first access. An exception thrown by the factory is cached and rethrown
        /// on later reads.
        /// </summary>
        private static readonly Lazy<IServiceRegistrer> s_ServiceFetcher = new Lazy<IServiceRegistrer>(CreateNewServiceFetcher);

        public static IServiceRegistrer ServiceRegistrer
        {
            get { return s_ServiceFetcher.Value; }
        }

        public static T GetService<T>()
        {
            return ServiceRegistrer.GetService<T>();
        }

        private static IServiceRegistrer CreateNewServiceFetcher()
        {
            IServiceRegistrer serviceRegistrer = new ServiceRegistrer();
            var dependencies = new AldevelUiDependencies();

            dependencies.RegisterDependencies(serviceRegistrer);

            return serviceRegistrer;
        }
    }
}
