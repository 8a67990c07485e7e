/*
 * Checks that a component has a data source and that its Id is not the literal
 * "$GenerateNewUniqueId" token, adding at most one error to the report.
 */
using Aldevel.Framework.CNL;
using Aldevel.UI.Core.ErrorReports;
using Aldevel.UI.Core;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.Models;

namespace Aldevel.UI.Components.ModelValidators {
  public class ComponentWithDataSourceValidator : IComponentModelValidator {

    private readonly IBaseComponentProperties m_BaseComponentProperties;
    
    internal const string NO_DATA_SOURCE_ERROR = "This components requires a Data Source.";
    internal const string GENERATE_NEW_UNIQUE_ID_TOKEN_ERROR = @"This component's data source has not automatically generated a unique ID. Update the ""DOM Unique Id"" field for this Data Source.";

    public ComponentWithDataSourceValidator(IBaseComponentProperties p_BaseComponentProperties) {
      Precondition.NotNull(() => p_BaseComponentProperties);
      m_BaseComponentProperties = p_BaseComponentProperties;
    }

    public void AddToReport(IErrorReport p_ErrorReport) {
      Precondition.NotNull(() => p_ErrorReport);
      if (!m_BaseComponentProperties.HasDataSource) {
        p_ErrorReport.AddError(NO_DATA_SOURCE_ERROR);
        // Returning here keeps the Id check from running on a component without a data source, so
        // that case yields only the missing-source error.
        return;
      } 

      // The token is matched through EqualsIgnoreCase, so a differently cased token also counts.
      if (m_BaseComponentProperties.Id.EqualsIgnoreCase("$GenerateNewUniqueId")) {
        p_ErrorReport.AddError(GENERATE_NEW_UNIQUE_ID_TOKEN_ERROR);
      }
    }

  }
}
