/*
 * Checks farm models strictly for writes and normalizes them leniently for reads. The only rule is
 * that the name is not null, so an empty name passes both paths.
 */
using System.Diagnostics.CodeAnalysis;
using Aldevel.Service.Api.Framework.Exceptions;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.Farm
{
  [ExcludeFromCodeCoverage]
  internal class FarmValidator : IModelValidator<FarmConfigurationValues>
  {
    #region Implementation of IModelValidator<in FarmConfigurationValues>

    public void Validate(FarmConfigurationValues p_Model)
    {
      if (p_Model == null)
      {
        throw new InvalidApiModelException("The provided farm configuration is invalid.");
      }

      if (!IsNameValid(p_Model.Name))
      {
        throw new InvalidApiModelException("The farm name must be provided.");
      }
    }

    /// <summary>
    /// Never returns null and never returns the input. A null model or a null name gives Name =
    /// string.Empty, while EffectiveName stays null on the new object.
    /// </summary>
    public FarmConfigurationValues EnsureIsValid(FarmConfigurationValues p_Model)
    {
      var configValues = new FarmConfigurationValues
                           {
                             Name = string.Empty
                           };

      if (p_Model != null)
      {
        configValues.Name = IsNameValid(p_Model.Name) ? p_Model.Name : string.Empty;
      }

      return configValues;
    }

    #endregion

    #region Private methods

    private bool IsNameValid(string p_Name)
    {
      return p_Name != null;
    }

    #endregion
  }
}
