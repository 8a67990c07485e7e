/*
 * Base for handlers that build an instance of T by first trying a type loaded by
 * assembly-qualified name through the reflection factory. Subclasses implement CreateInstance and
 * fall back to a built-in type when CreateSpecificTypeInstance yields null. The explicit
 * non-generic member lets callers holding only the untyped handler get the same result as an
 * object.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public abstract class BaseCreateInstanceTypeHandler<T> : ICreateInstanceTypeHandler<T>, ICreateInstanceTypeHandler
    where T : class
  {
    #region Private attributes

    private readonly IAldevelReflectionFactory m_ReflectionFactory;

    #endregion

    #region Protected methods

    protected BaseCreateInstanceTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
    {
      Precondition.NotNull(() => p_ReflectionFactory);

      m_ReflectionFactory = p_ReflectionFactory;
    }

    protected virtual T CreateSpecificTypeInstance(string p_AssemblyQualifiedTypeName, params object[] p_Arguments)
    {
      Precondition.NotEmpty(() => p_AssemblyQualifiedTypeName);

      // The 'as' cast turns an object of the wrong type into null instead of throwing, so callers
      // fall back to their default just as they would for a null result.
      return m_ReflectionFactory.CreateInstance(p_AssemblyQualifiedTypeName, p_Arguments) as T;
    }

    #endregion

    #region Public methods

    public abstract T CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments);

    object ICreateInstanceTypeHandler.CreateObjectInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      return CreateInstance(p_SitecoreFeaturesResolver, p_Arguments);
    }

    #endregion
  }
}
