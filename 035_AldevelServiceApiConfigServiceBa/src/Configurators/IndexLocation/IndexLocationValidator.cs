/*
 * Accepts any non-null index location model. EnsureIsValid substitutes a new default model, with
 * IsConfigured false, for null, and Validate throws InvalidApiModelException only when the model
 * is null.
 */
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.IndexLocation
{
  internal class IndexLocationValidator : IModelValidator<IndexLocationConfigurationValues>
  {
    public IndexLocationConfigurationValues EnsureIsValid(IndexLocationConfigurationValues p_Model)
    {
      return p_Model ?? new IndexLocationConfigurationValues();
    }

    public void Validate(IndexLocationConfigurationValues p_Model)
    {
      if (p_Model == null)
      {
        throw new InvalidApiModelException("The provided index location configuration is invalid.");
      }
    }
  }
}
