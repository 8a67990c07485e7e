/*
 * Binds the result template to its properties type, reports whether a source and a script are set,
 * and registers data-source and template-properties validators once properties are set.
 */
using Aldevel.UI.Components.ModelProperties.ResultsList;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.ModelValidators.ResultsList;

namespace Aldevel.UI.Components.Models.ResultsList
{
  public class ResultTemplateModel : ResultTemplateModel<ResultTemplateProperties>, IResultTemplateModel
  {
  }

  public class ResultTemplateModel<TResultTemplateProperties> : BaseModelWithProperties<TResultTemplateProperties>, IResultTemplateModel<TResultTemplateProperties>
    where TResultTemplateProperties : ResultTemplateProperties, new()
  {
    /// <summary>
    /// Null and empty strings both count as absent, here and in HasScript, while a whitespace-only
    /// value counts as present.
    /// </summary>
    public bool HasSource
    {
      get { return !string.IsNullOrEmpty(Properties.Source); }
    }

    public bool HasScript
    {
      get { return !string.IsNullOrEmpty(Properties.Script); }
    }

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
      AddOnValidationHandler(() => new ResultTemplatePropertiesValidator(Properties));
    }
  }
}
