/*
 * Binds the query suggest preview to its properties type and gives it a fixed CSS class. Once
 * properties are set, it registers a validator that checks the component's data source.
 */
using Aldevel.UI.Components.ModelProperties.SearchBoxComponents;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.SearchBoxComponents
{
  public class QuerySuggestPreviewModel : QuerySuggestPreviewModel<QuerySuggestPreviewProperties>, IQuerySuggestPreviewModel
  {
  }

  public class QuerySuggestPreviewModel<TQuerySuggestPreviewProperties> : BaseModelWithProperties<TQuerySuggestPreviewProperties>, IQuerySuggestPreviewModel<TQuerySuggestPreviewProperties>
    where TQuerySuggestPreviewProperties : QuerySuggestPreviewProperties, new()
  {
    public override string CssClass
    {
      get { return "AldevelQuerySuggestPreview"; }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
