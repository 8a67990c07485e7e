// Stand-in for the host's Sitecore.Mvc.Configuration.MvcSettings: hands out the MVC layer's shared service objects, one per type.
using System;
using System.Collections.Concurrent;

namespace Sitecore.Mvc.Configuration
{
    public static class MvcSettings
    {
        private static readonly ConcurrentDictionary<Type, object> s_Objects = new ConcurrentDictionary<Type, object>();

        public static T GetRegisteredObject<T>() where T : class
        {
            return (T)s_Objects.GetOrAdd(typeof(T), type => Activator.CreateInstance(type));
        }
    }
}
