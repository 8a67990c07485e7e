/*
 * Wraps an assembly: its code base and name, loading another assembly from a path, custom
 * attributes by type, and its types as IType.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.Reflection;

namespace Aldevel.Framework.Utils
{
  public interface IAssembly
  {
    string CodeBase { get; }

    AssemblyName GetName();

    IAssembly LoadFile(string p_Path);


    IEnumerable<Attribute> GetCustomAttributes(Type p_AttributeType);

    IEnumerable<IType> GetTypes();
  }
}
