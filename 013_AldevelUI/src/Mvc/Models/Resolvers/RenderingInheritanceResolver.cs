/*
 * Tells whether a rendering's parameters template inherits from a given template. The rendering
 * item is resolved in the current Sitecore context database, and its Parameters Template field
 * gives the ID of a template that the template manager loads. That template is then asked whether
 * it inherits from the requested one. A missing database, item, field value or template yields
 * false rather than an error.
 */
#pragma warning disable 1591

using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Templates;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RenderingInheritanceResolver : IRenderingInheritanceResolver
  {
    private readonly ISitecoreContext m_Context;
    private readonly ITemplateManager m_TemplateManager;

    public RenderingInheritanceResolver(ISitecoreContext p_SitecoreContext, ITemplateManager p_TemplateManager)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_TemplateManager, () => p_TemplateManager);

      m_Context = p_SitecoreContext;
      m_TemplateManager = p_TemplateManager;
    }

    /// <summary>
    /// Only the rendering ID is checked for emptiness; p_TemplateId goes to InheritsFrom unchanged.
    /// </summary>
    public bool IsRenderingInheritedFromTemplate(string p_RenderingId, string p_TemplateId)
    {
      Precondition.NotEmpty(p_RenderingId, () => p_RenderingId);

      bool templatesAreInherited = false;
      ITemplate parametersTemplate = GetParametersTemplateFromRendering(p_RenderingId);

      if (parametersTemplate != null)
      {
        templatesAreInherited = parametersTemplate.InheritsFrom(p_TemplateId);
      }

      return templatesAreInherited;
    }

    /// <summary>
    /// Returns null when there is no context database, the ID matches no item or the Parameters
    /// Template field is empty.
    /// </summary>
    private ITemplate GetParametersTemplateFromRendering(string p_RenderingId)
    {
      ITemplate parametersTemplate = null;

      IDatabaseWrapper database = m_Context.GetCurrentDatabase();
      if (database != null)
      {
        Framework.Items.IItem rendering = database.GetItem(p_RenderingId);
        if (rendering != null)
        {
          string parametersTemplateId = rendering.GetFieldValue("Parameters Template");

          if (!string.IsNullOrEmpty(parametersTemplateId))
          {
            // The template is loaded from the same database in which the rendering was found.
            parametersTemplate = m_TemplateManager.GetTemplate(parametersTemplateId, database);
          }
        }
      }

      return parametersTemplate;
    }
  }
}
