/*
 * Model for the external content component. It records ScopeToTab like the other scope models. It
 * also reports whether any collections or sources are configured, and validates only that the
 * component has a data source.
 */
using System;
using Aldevel.UI.Components.ModelProperties.Scopes;
using Aldevel.UI.Components.ModelValidators;
using Aldevel.UI.Components.Serialization;
using System.Linq;
using Aldevel.UI.Components.RenderingContext;
using Aldevel.UI.Components.SearchUiProperties;

namespace Aldevel.UI.Components.Models.Scopes
{
  public class ExternalContentModel : ExternalContentModel<ExternalContentProperties>, IExternalContentModel
  {

  }

  public class ExternalContentModel<TExternalContentProperties> : BaseModelWithProperties<TExternalContentProperties>, IExternalContentModel<TExternalContentProperties>
    where TExternalContentProperties : ExternalContentProperties, new()
  {
    public override void OnRenderingContextInitialization(IRenderingContext p_RenderingContext)
    {
      base.OnRenderingContextInitialization(p_RenderingContext);

      // Read after base initialization, so it is still set when property reading failed and was
      // reported.
      ScopeToTab = p_RenderingContext.RenderingProperties["ScopeToTab"];
    }

    #region IExternalContentModel<TExternalContentProperties> Implementation

    public Boolean HasExternalContent
    {
      get
      {
        // True when either list is non-null and has at least one entry; a null list counts as
        // empty, so null Collections with one source is still true.
        return (Properties.Collections != null && Properties.Collections.Any()) ||
               (Properties.Sources != null && Properties.Sources.Any());
      }
    }

    public Boolean HasScopeToTab
    {
      get
      {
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
