/*
 * Adds an error to the report when the external components section defines no Search Interface ID,
 * and adds nothing otherwise.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Components.ModelProperties.Sections;
using System;

namespace Aldevel.UI.Components.ModelValidators.Sections {
  public class ExternalComponentSectionPropertiesValidator : IComponentModelValidator {

    private const string SEARCH_INTERFACE_ID_IS_NOT_DEFINED_ERROR_MESSAGE = "You must specify a Search Interface ID to initialize the components inside this section to a Search Interface.";

    private readonly IExternalComponentsSectionProperties m_ExternalComponentsSectionProperties;

    public ExternalComponentSectionPropertiesValidator(IExternalComponentsSectionProperties p_Properties) {
      Precondition.NotNull(() => p_Properties);
      // The properties object is kept rather than its ID, so the ID is read at report time.
      m_ExternalComponentsSectionProperties = p_Properties;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);

      // IsNullOrWhiteSpace treats null, "" and "  " alike as missing, so an ID passes only if it
      // has at least one non-whitespace character.
      if (String.IsNullOrWhiteSpace(m_ExternalComponentsSectionProperties.SearchInterfaceId)) {
        p_ErrorReport.AddError(SEARCH_INTERFACE_ID_IS_NOT_DEFINED_ERROR_MESSAGE);
      }
    }

  }
}
