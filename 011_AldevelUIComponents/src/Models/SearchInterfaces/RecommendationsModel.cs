/*
 * Model for the recommendations component. It reports whether a header should show and registers
 * the recommendations validator and the data source validator.
 */
using Aldevel.UI.Components.Dependencies;
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.SearchInterfaces;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Serialization;
using System;

namespace Aldevel.UI.Components.Models.SearchInterfaces
{
  public class RecommendationsModel : RecommendationsModel<RecommendationsProperties>, IRecommendationsModel
  {
  }

  public class RecommendationsModel<TRecommendationsProperties> : BaseModelWithProperties<TRecommendationsProperties>, IRecommendationsModel<TRecommendationsProperties>
    where TRecommendationsProperties : RecommendationsProperties, new()
  {
    public Boolean HasHeader
    {
      // A header is shown only when Title is neither null nor empty.
      get { return !String.IsNullOrEmpty(Properties.Title); }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new RecommendationsModelValidator());
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
