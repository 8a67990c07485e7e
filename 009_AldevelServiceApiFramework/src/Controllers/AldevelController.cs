using System.Web.Http;
using System.Web.Http.Results;

namespace Aldevel.Service.Api.Framework.Controllers
{
  /// <summary>
  /// Both bases add nothing to ApiController; they only mark controllers by kind.
  /// </summary>
  public abstract class AldevelController : ApiController {}
  
  public abstract class AldevelVersionedController : ApiController {}
}
