/*
 * Reflection view of a method: name, visibility, declaring type, attribute lookup and a
 * declaring-type check.
 */
using System;

namespace Aldevel.Framework.Reflection
{
  public interface IMethodInfo
  {
    string Name { get; }

    IType DeclaringType { get; }

    bool IsPublic { get; }

    bool IsDeclaringTypeOf( IType p_Type );

    T GetCustomAttribute<T>() where T : Attribute;
  }
}
