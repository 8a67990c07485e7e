/*
 * Adapts a reflection Type to IType, forwarding names, subclass tests and attribute lookups to the
 * wrapped type. Method listing wraps each method in a MethodInfoWrapper, which links back here
 * through its declaring type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Reflection
{
  public class TypeWrapper : IType
  {
    private readonly Type m_Type;

    public TypeWrapper(Type p_Type)
    {
      Precondition.NotNull(p_Type, () => p_Type);

      m_Type = p_Type;
    }

    public string FullName
    {
      get { return m_Type.FullName; }
    }

    public string Namespace
    {
      get { return m_Type.Namespace; }
    }

    public string Name
    {
      get { return m_Type.Name; }
    }

    public bool IsSubclassOf(Type p_Type)
    {
      return m_Type.IsSubclassOf(p_Type);
    }

    public bool IsEqual(IType p_Type)
    {
      // Equality is by full name only, so types from different assemblies that share a full name
      // compare equal.
      return m_Type.FullName.Equals(p_Type.FullName);
    }

    public IEnumerable<IMethodInfo> GetMethods()
    {
      // The Select is lazy, so each enumeration creates new wrappers. A parameterless GetMethods
      // returns public methods only.
      return m_Type.GetMethods().Select(p_Method => new MethodInfoWrapper(p_Method));
    }

    public bool HasCustomAttribute<T>() where T : Attribute
    {
      return m_Type.GetCustomAttribute<T>() != null;
    }

    public T GetCustomAttribute<T>() where T : Attribute
    {
      return m_Type.GetCustomAttribute<T>();
    }
  }
}
