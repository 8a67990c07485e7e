// Stand-in for the host's Sitecore.ContentSearch.Linq.Extensions.TypeExtensions: type tests used by query optimizers.
using System;

namespace Sitecore.ContentSearch.Linq.Extensions
{
  public static class TypeExtensions
  {
    public static bool IsAssignableTo(this Type type, Type target)
    {
      return target.IsAssignableFrom(type);
    }
  }
}
