// Stand-in for the host's Sitecore.Reflection.ReflectionUtil: finds a type by its (assembly-qualified) name.
using System;

namespace Sitecore.Reflection
{
    public static class ReflectionUtil
    {
        public static Type GetTypeInfo(string typeName)
        {
            return Configuration.Factory.GetType(typeName);
        }
    }
}
