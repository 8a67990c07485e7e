/*
 * Model for the search interface component. It builds the root CSS class from a fixed name plus
 * custom classes and exposes the initialization file. Validation covers the data source and the
 * search interface properties.
 */
using Aldevel.UI.Components.ModelProperties;
using Aldevel.UI.Components.ModelProperties.SearchInterfaces;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.SearchInterfaces;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;
using Aldevel.UI.Components.Serialization;
using System;
using System.Linq;

namespace Aldevel.UI.Components.Models.SearchInterfaces
{
  public class SearchInterfaceModel : SearchInterfaceModel<SearchInterfaceProperties>, ISearchInterfaceModel
  {
  }

  public class SearchInterfaceModel<TSearchInterfaceProperties> : BaseModelWithProperties<TSearchInterfaceProperties>, ISearchInterfaceModel<TSearchInterfaceProperties>
    where TSearchInterfaceProperties : SearchInterfaceProperties, new()
  {
    public override String CssClass
    {
      // String.Join treats a null CustomCssClasses as empty, giving "AldevelSearchInterface " with
      // a trailing space; "a b" gives "AldevelSearchInterface a b".
      get { return String.Join(" ", new[] { "AldevelSearchInterface", Properties.CustomCssClasses }); }
    }

    public String InitializationFileName
    {
      get { return Properties.InitializationFileName; }
    }

    public Boolean HasInitializationFile
    {
      // False for both a null and an empty file name.
      get { return !String.IsNullOrEmpty(InitializationFileName); }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));

      AddOnValidationHandler(() => new SearchInterfacePropertiesValidator(Properties));
    }
  }
}
