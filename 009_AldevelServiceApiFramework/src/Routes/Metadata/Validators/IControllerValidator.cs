/*
 * Contract that tells whether a reflected type belongs to the API.
 */
using Aldevel.Framework.Reflection;

namespace Aldevel.Service.Api.Framework.Routes.Metadata.Validators
{
  public interface IControllerValidator
  {
    bool IsFromApi(IType p_Type);
  }
}
