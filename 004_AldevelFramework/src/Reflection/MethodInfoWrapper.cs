/*
 * Adapts a reflection MethodInfo to IMethodInfo, passing name, visibility and attribute lookups
 * straight to the wrapped method. The declaring type is returned as a new TypeWrapper, and type
 * comparisons go through that wrapper's full-name check.
 */
using System;
using System.Reflection;

using Aldevel.Framework.CNL;

namespace Aldevel.Framework.Reflection
{
  public class MethodInfoWrapper : IMethodInfo
  {
    private readonly MethodInfo m_MethodInfo;

    public MethodInfoWrapper(MethodInfo p_MethodInfo)
    {
      Precondition.NotNull(p_MethodInfo, () => p_MethodInfo);

      m_MethodInfo = p_MethodInfo;
    }

    public string Name
    {
      get { return m_MethodInfo.Name; }
    }

    public IType DeclaringType
    {
      get { return m_MethodInfo.DeclaringType == null ? null : new TypeWrapper(m_MethodInfo.DeclaringType); }
    }

    public bool IsPublic
    {
      get { return m_MethodInfo.IsPublic; }
    }

    /// <summary>
    /// Returns false when the method has no declaring type; otherwise the two types must have equal
    /// full names.
    /// </summary>
    public bool IsDeclaringTypeOf(IType p_Type)
    {
      IType _DeclaringType = DeclaringType;
      bool _Result = false;

      if (_DeclaringType != null)
      {
        _Result = _DeclaringType.IsEqual(p_Type);
      }

      return _Result;
    }

    public T GetCustomAttribute<T>() where T : Attribute
    {
      return m_MethodInfo.GetCustomAttribute<T>();
    }
  }
}
