/*
 * Normalizes and checks document options models. EnsureIsValid always returns a new object: a null
 * model, or a body mode that is missing or not recognised, yields "None", and IndexPermissions is
 * copied unchanged. Validate throws InvalidApiModelException for a null model or for a body mode
 * outside the accepted list, while still allowing a null mode.
 */
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Exceptions;
using System.Linq;

namespace Aldevel.Service.Api.ConfigServiceBase.Configurators.DocumentOptions
{
  internal class DocumentOptionsValidator : IModelValidator<DocumentOptionsConfigurationValues>
  {
    public DocumentOptionsConfigurationValues EnsureIsValid(DocumentOptionsConfigurationValues p_Model)
    {
      var values = new DocumentOptionsConfigurationValues
      {
        // By default, apply an empty body indexing which equals "None"
        BodyIndexing = DocumentOptionsConfigurationValues.BODY_NONE
      };

      if (p_Model != null)
      {
        // A recognised value is kept as the caller typed it, so "rich" stays "rich", while "Full"
        // becomes "None".
        values.BodyIndexing = p_Model.BodyIndexing != null && IsBodyIndexingValueValid(p_Model.BodyIndexing) ? p_Model.BodyIndexing : DocumentOptionsConfigurationValues.BODY_NONE;
        values.IndexPermissions = p_Model.IndexPermissions;
      }

      return values;
    }

    public void Validate(DocumentOptionsConfigurationValues p_Model)
    {
      if (p_Model == null)
      {
        throw new InvalidApiModelException("The provided document options configuration is invalid.");
      }

      // A null mode passes, so callers can leave body indexing unchanged.
      if (p_Model.BodyIndexing != null && !IsBodyIndexingValueValid(p_Model.BodyIndexing))
      {
        throw new InvalidApiModelException(string.Format("The \"bodyIndexing\" property must have one of these values: {0}", string.Join(", ", DocumentOptionsConfigurationValues.BodyIndexingValues)));
      }
    }

    private bool IsBodyIndexingValueValid(string p_Value)
    {
      // The value is compared against "None" and "Rich" without regard to case.
      return DocumentOptionsConfigurationValues.BodyIndexingValues.Any(bodyIndexing => bodyIndexing.EqualsIgnoreCase(p_Value));
    }
  }
}
