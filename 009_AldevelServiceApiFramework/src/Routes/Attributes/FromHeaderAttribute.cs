/*
 * GetBinding gives each decorated parameter a HeaderParameterBinding, which reads the header named
 * by Name when the action's parameters are bound.
 */
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using System.Web.Http;
using System.Web.Http.Controllers;
using System.Web.Http.Metadata;

namespace Aldevel.Service.Api.Framework.Routes.Attributes
{
  /// <summary>
  /// Binds an action parameter to the request header of the given name; a missing header leaves the
  /// parameter's default value.
  /// </summary>
  public class FromHeaderAttribute : ParameterBindingAttribute
  {
    /// <summary>
    /// The header name to read; it is handed to each binding when GetBinding is called.
    /// </summary>
    public string Name { get; set; }

    public override HttpParameterBinding GetBinding(HttpParameterDescriptor p_Parameter)
    {
      return new HeaderParameterBinding(p_Parameter, Name);
    }

    private class HeaderParameterBinding : HttpParameterBinding
    {
      private readonly string m_HeaderName;

      public HeaderParameterBinding(HttpParameterDescriptor p_Descriptor, string p_HeaderName) : base(p_Descriptor)
      {
        m_HeaderName = p_HeaderName;
      }

      public override Task ExecuteBindingAsync(ModelMetadataProvider p_MetadataProvider, HttpActionContext p_ActionContext, CancellationToken p_CancellationToken)
      {
        var headers = p_ActionContext.Request.Headers;
        // A repeated header binds its first value, as a string; an absent header binds the
        // descriptor's default.
        SetValue(p_ActionContext, headers.Contains(m_HeaderName) ? headers.GetValues(m_HeaderName).First() : Descriptor.DefaultValue);
        // Binding finishes synchronously, so an already completed task is returned.
        return Task.FromResult(0);
      }
    }
  }
}
