/*
 * Reflection view of a type: names, subclass and equality checks, its methods as IMethodInfo, and
 * attribute queries. IsSubclassOf takes a System.Type, while IsEqual takes another IType.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Reflection
{
  public interface IType
  {
    string FullName { get; }

    string Namespace { get; }

    string Name { get; }

    bool IsSubclassOf( Type p_Type );

    bool IsEqual( IType p_Type );

    IEnumerable<IMethodInfo> GetMethods();

    bool HasCustomAttribute<T>() where T : Attribute;

    T GetCustomAttribute<T>() where T : Attribute;
  }
}
