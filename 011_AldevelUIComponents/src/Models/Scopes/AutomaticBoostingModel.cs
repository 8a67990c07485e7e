/*
 * Model for the automatic boosting component. After the base initialization it also records the
 * ScopeToTab rendering property. Its only validation is the data source check.
 */
using System;
using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Serialization;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.Scopes
{
  public class AutomaticBoostingModel : AutomaticBoostingModel<AutomaticBoostingProperties>, IAutomaticBoostingModel
  {

  }

  public class AutomaticBoostingModel<TProperties> : BaseModelWithProperties<TProperties>, IAutomaticBoostingModel<TProperties>
    where TProperties : AutomaticBoostingProperties, new()
  {
    public override void OnRenderingContextInitialization(IRenderingContext p_RenderingContext)
    {
      base.OnRenderingContextInitialization(p_RenderingContext);

      // Read after the base call, which catches its own failures, so ScopeToTab is set even when
      // property initialization reported an error.
      ScopeToTab = p_RenderingContext.RenderingProperties["ScopeToTab"];
    }

    #region IAutomaticBoostingModel<TProperties> Implementation

    public Boolean HasScopeToTab
    {
      get
      {
        // False for both a null and an empty value.
        return !String.IsNullOrEmpty(ScopeToTab);
      }
    }

    public String ScopeToTab { get; private set; }
    #endregion

    protected override void OnPropertiesInitialized()
    {
      AddOnValidationHandler(() => new ComponentWithDataSourceValidator(this));
    }
  }
}
