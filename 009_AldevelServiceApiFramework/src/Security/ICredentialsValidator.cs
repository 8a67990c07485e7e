/*
 * Contract for validating a set of credentials; the method returns no result.
 */
using Aldevel.Service.Api.Framework.Security.Models;

namespace Aldevel.Service.Api.Framework.Security
{
  public interface ICredentialsValidator
  {
    void Validate(Credentials p_Credentials);
  }
}
