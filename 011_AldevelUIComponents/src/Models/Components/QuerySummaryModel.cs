/*
 * Query summary model in generic and closed form. Once properties are initialized, it registers a
 * data source validator that is constructed lazily from this model.
 */
using Aldevel.UI.Components.ModelProperties.Components;
using Aldevel.UI.Components.ModelValidators;

namespace Aldevel.UI.Components.Models.Components
{
  public class QuerySummaryModel : QuerySummaryModel<QuerySummaryProperties>, IQuerySummaryModel { }

  public class QuerySummaryModel<TQuerySummaryProperties> : BaseModelWithProperties<TQuerySummaryProperties>, IQuerySummaryModel<TQuerySummaryProperties> where TQuerySummaryProperties : QuerySummaryProperties, new()
  {
    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
