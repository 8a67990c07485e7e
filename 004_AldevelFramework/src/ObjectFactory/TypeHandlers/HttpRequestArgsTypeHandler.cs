/*
 * Supplies an IHttpRequestArgs. It first tries HttpRequestArgsWrapper from
 * Aldevel.Framework.Specific, passing the caller's arguments to its constructor, and otherwise
 * wraps the first argument in the HttpRequestArgsWrapper referenced here.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using System.Linq;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
  public class HttpRequestArgsTypeHandler : BaseCreateInstanceTypeHandler<IHttpRequestArgs>
  {
    #region Public methods

    public HttpRequestArgsTypeHandler()
      : this(new AldevelReflectionFactory())
    {
    }

    internal HttpRequestArgsTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }

    public override IHttpRequestArgs CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
    {
      Precondition.NotNull(() => p_SitecoreFeaturesResolver);

      var specificInstance = CreateSpecificTypeInstance("Aldevel.Framework.Pipelines.HttpRequestArgsWrapper, Aldevel.Framework.Specific", p_Arguments);

      // First throws on an empty array. A first argument that is not Sitecore's HttpRequestArgs
      // becomes null through 'as' and is handed to the wrapper as null.
      return specificInstance ?? new HttpRequestArgsWrapper(p_Arguments.First() as Sitecore.Pipelines.HttpRequest.HttpRequestArgs);
    }

    #endregion
  }
}
