using System.Reflection;

using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Reflection
{
  /// <summary>
  /// This class is used as a way to instantiate AssemblyWrappers.
  /// It is mostly meant to ease testing.
  /// </summary>
  public class AssemblyFactory : IAssemblyFactory
  {
    /// <summary>
    /// Each call returns a new wrapper. No instances are cached or shared.
    /// </summary>
    public IAssembly CreateAssemblyWrapper(Assembly p_Assembly)
    {
      return new AssemblyWrapper(p_Assembly);
    }
  }
}
