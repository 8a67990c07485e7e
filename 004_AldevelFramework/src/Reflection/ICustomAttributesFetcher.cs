/*
 * Returns the properties of a type that carry a given attribute type, as
 * PropertyWithCustomAttribute values.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Reflection
{
  public interface ICustomAttributesFetcher
  {
    IEnumerable<PropertyWithCustomAttribute<TCustomAttribute>> GetPropertiesWithCustomAttribute<TCustomAttribute>( Type p_Type )
      where TCustomAttribute : Attribute
    ;
  }
}
