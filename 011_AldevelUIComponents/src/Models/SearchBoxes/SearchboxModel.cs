/*
 * Model for the search box component. It exposes the initialization file name from its properties.
 * It registers three validators: data source, search page URI and search box properties.
 */
using System;
using Aldevel.UI.Components.ModelProperties;
using Aldevel.UI.Components.ModelProperties.SearchBoxes;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.SearchBoxes;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Serialization;

namespace Aldevel.UI.Components.Models.SearchBoxes
{
  public class SearchboxModel : SearchboxModel<SearchboxProperties>, ISearchboxModel
  {
  }

  public class SearchboxModel<TSearchboxProperties> : BaseModelWithProperties<TSearchboxProperties>, ISearchboxModel<TSearchboxProperties>
    where TSearchboxProperties : SearchboxProperties, new()
  {
    public String InitializationFileName
    {
      get { return Properties.InitializationFileName; }
    }

    public Boolean HasInitializationFile
    {
      // False for both a null and an empty name.
      get { return !String.IsNullOrEmpty(InitializationFileName); }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
      // The lambda reads Properties and ItemId when the factory is invoked, not at registration.
      AddOnValidationHandler(() => new SearchPageUriValidator(Properties.SearchPageUri, ItemId));

      AddOnValidationHandler(() => new SearchBoxPropertiesValidator(Properties));
    }
  }
}
