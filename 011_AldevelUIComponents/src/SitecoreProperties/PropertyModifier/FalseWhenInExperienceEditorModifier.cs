/*
 * Forces a property to false while the Sitecore context reports editing in the page editor, and
 * passes the value through otherwise. Modify queries the injected context on every call; nothing
 * is cached.
 */
using Aldevel.UI.Components.Dependencies;
using Aldevel.Framework.Utils;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Components.SitecoreProperties.PropertyModifier
{
  public class FalseWhenInExperienceEditorModifier : ISitecorePropertyModifier
  {
    private readonly ISitecoreContext m_SitecoreContext;

    public FalseWhenInExperienceEditorModifier() : this(StaticComponentsServiceFetcher.GetService<ISitecoreContext>())
    {
    }

    public FalseWhenInExperienceEditorModifier(ISitecoreContext p_SitecoreContext)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);

      m_SitecoreContext = p_SitecoreContext;
    }

    /// <summary>
    /// Returns false if editing in the experience editor; otherwise it returns the p_Property value.
    /// </summary>
    /// <param name="p_Property"></param>
    /// <returns></returns>
    public object Modify(object p_Property)
    {
      // The boxed false is the default and is replaced only outside the editor, so the result can
      // be of any type the property holds.
      object returnValue = false;

      if (!m_SitecoreContext.IsEditingInPageEditor())
      {
        returnValue = p_Property;
      }

      return returnValue;
    }
  }
}
