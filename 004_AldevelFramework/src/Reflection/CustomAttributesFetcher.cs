using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Reflection
{
  /// <summary>
  /// Use this class to retrieve a list of custom attributes, and the properties containing those attributes.
  /// 
  /// Once you have those data, you can then call PropertyWithCustomAttribute.GetPropertySetterDelegate()
  /// </summary>
  public class CustomAttributesFetcher : ICustomAttributesFetcher
  {
    public IEnumerable<PropertyWithCustomAttribute<TCustomAttribute>> GetPropertiesWithCustomAttribute<TCustomAttribute>(Type p_Type) where TCustomAttribute : Attribute
    {
      Precondition
        .NotNull(p_Type, () => p_Type)
        ;

      // Only public instance properties are read, inherited ones included. The query is lazy, so
      // reflection runs again on each enumeration.
      return p_Type
        .GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.GetField | System.Reflection.BindingFlags.GetProperty)
        .Where(property => property.IsDefined(typeof(TCustomAttribute)))
        .SelectMany(GetCustomAttributesForAttribute<TCustomAttribute>);
    }

    private IEnumerable<PropertyWithCustomAttribute<TCustomAttribute>> GetCustomAttributesForAttribute<TCustomAttribute>(System.Reflection.PropertyInfo p_PropertyInfo) where TCustomAttribute : Attribute
    {
      // There is one entry per attribute instance, so a property carrying the same attribute twice
      // yields two entries.
      return p_PropertyInfo.GetCustomAttributes(typeof (TCustomAttribute), false).Cast<TCustomAttribute>().Select(attribute => new PropertyWithCustomAttribute<TCustomAttribute>(p_PropertyInfo, attribute));
    }
  }
}
