/*
 * Base web control that finds the nearest enclosing AldevelComponent on first access to Component
 * and caches it for later use.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Aldevel.UI.Controls
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class BoundToComponent : WebControl
  {
    private AldevelComponent m_Component;
        
    protected AldevelComponent Component
    {
      get
      {
        EnsureParentComponent();
        return m_Component;
      }
    }

    public BoundToComponent(string p_Tag) : base(p_Tag)
    {
    }

    protected virtual void EnsureParentComponent()
    {
      // The search runs only while nothing is cached; a null result leaves the field null, so the
      // next access searches again.
      if (m_Component == null)
      {
        m_Component = FindParentComponent();
      }
    }

    protected virtual AldevelComponent FindParentComponent()
    {
      return WebUtilities.FindParent<AldevelComponent>(this);
    }
  }
}
