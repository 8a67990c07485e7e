// Stand-in for the host's content-search service locator: hands out one instance per requested type, of the stand-in's own class implementing it.
using System;
using System.Collections.Concurrent;
using System.Linq;

namespace Sitecore.ContentSearch.Abstractions
{
    public class ObjectLocator : IObjectLocator
    {
        private readonly ConcurrentDictionary<Type, object> m_Instances = new ConcurrentDictionary<Type, object>();

        public T GetInstance<T>()
        {
            return (T)m_Instances.GetOrAdd(typeof(T), type => Activator.CreateInstance(typeof(ObjectLocator).Assembly.GetTypes()
                .First(candidate => type.IsAssignableFrom(candidate) && !candidate.IsAbstract && !candidate.IsInterface && candidate.GetConstructor(Type.EmptyTypes) != null)));
        }
    }
}
