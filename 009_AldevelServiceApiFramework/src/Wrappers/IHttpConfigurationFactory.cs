/*
 * Creates IHttpConfiguration wrappers, either for a passed HttpConfiguration or, with no argument,
 * for one the implementation picks.
 */
using System.Web.Http;

namespace Aldevel.Service.Api.Framework.Wrappers
{
  public interface IHttpConfigurationFactory
  {
    IHttpConfiguration CreateHttpConfigurationWrapper(HttpConfiguration p_Configuration);
    IHttpConfiguration CreateGlobalHttpConfigurationWrapper();
  }
}
