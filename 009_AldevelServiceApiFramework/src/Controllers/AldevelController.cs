using System.Web.Http;
using System.Web.Http.Results;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.Framework.Controllers
{
  /// <summary>
  /// Both bases mark controllers by kind; their errors are answered by AldevelApiExceptionFilter.
  /// </summary>
  [AldevelApiExceptionFilter]
  public abstract class AldevelController : ApiController {}
  
  [AldevelApiExceptionFilter]
  public abstract class AldevelVersionedController : ApiController {}
}
