using System;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  /// <summary>
  /// Contract for checking whether a rendering comes from a template rather than from the item
  /// itself.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IRenderingInheritanceResolver
  {

    /// <summary>
    /// Resolves if some references are inherited.
    /// </summary>
    /// <param name="p_RenderingId">The rendering ID.</param>
    /// <param name="p_TemplateId">The template ID.</param>
    /// <returns>True if the rendering is inherited and false otherwise.</returns>
    bool IsRenderingInheritedFromTemplate(string p_RenderingId, string p_TemplateId);
  }
}
