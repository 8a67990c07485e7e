/*
 * Binds the results list to its properties type and builds the label shown for the component from
 * a fixed name and the configured layout. Once properties are set, it registers a data-source
 * validator.
 */
using Aldevel.UI.Components.ModelProperties.ResultsList;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.ResultsList
{
  public class ResultsListModel : ResultsListModel<ResultsListProperties>, IResultsListModel
  {
  }

  public class ResultsListModel<TResultListProperties> : BaseModelWithProperties<TResultListProperties>, IResultsListModel<TResultListProperties>
    where TResultListProperties : ResultsListProperties, new()
  {
    private const string COMPONENT_NAME = "Aldevel Results List";

    /// <summary>
    /// A layout "cards" gives "Aldevel Results List (Layout: cards)"; an empty layout gives the
    /// name alone.
    /// </summary>
    public string VisibleText
    {
      get
      {
        // Only a null or empty layout falls back to the bare name; a layout of a single space
        // still gives "Aldevel Results List (Layout:  )".
        if (!string.IsNullOrEmpty(Properties.Layout))
        {
          return string.Format("{0} (Layout: {1})", COMPONENT_NAME, Properties.Layout);
        }

        return COMPONENT_NAME;
      }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
