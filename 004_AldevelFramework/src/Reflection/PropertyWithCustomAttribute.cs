/*
 * Pairs a reflected property with one instance of attribute T found on it, and builds a typed
 * setter delegate that targets a given object.
 */
using System;
using System.Reflection;

namespace Aldevel.Framework.Reflection
{
  public class PropertyWithCustomAttribute<T> where T : Attribute
  {
    private readonly Type m_PropertySetDelegateGenerictype;

    public string PropertyName
    {
      get { return CurrentProperty.Name; }
    }

    public Type PropertyType
    {
      get { return CurrentProperty.PropertyType; }
    }

    public PropertyInfo CurrentProperty { get; private set; }
    public T CustomAttribute { get; private set; }

    public PropertyWithCustomAttribute(PropertyInfo p_CurrentProperty, T p_CustomAttribute)
    {
      CurrentProperty = p_CurrentProperty;
      CustomAttribute = p_CustomAttribute;
      // The delegate type is computed once here, so each setter request only binds to an instance;
      // an int property gives Action<int>.
      m_PropertySetDelegateGenerictype = typeof(Action<>).MakeGenericType(CurrentProperty.PropertyType);
    }


    public object GetPropertySetterDelegate(object p_Instance)
    {
      // The property needs a public setter. The result is typed as object, so the caller casts it
      // to the matching Action type.
      return Delegate.CreateDelegate(m_PropertySetDelegateGenerictype, p_Instance, CurrentProperty.GetSetMethod());
    }
  }
}
