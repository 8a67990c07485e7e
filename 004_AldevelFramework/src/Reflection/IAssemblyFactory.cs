/*
 * Wraps a reflection Assembly in the framework's IAssembly interface.
 */
using System.Reflection;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Reflection
{
  public interface IAssemblyFactory
  {
    IAssembly CreateAssemblyWrapper( Assembly p_Assembly );
  }
}
