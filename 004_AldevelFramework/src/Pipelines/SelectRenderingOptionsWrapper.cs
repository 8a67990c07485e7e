/*
 * Exposes the ShowTree flag of SelectRenderingOptions as a read/write property that forwards to
 * the wrapped options. GetPlaceholderRenderingsArgsWrapper hands this wrapper out as its Options.
 */
using Aldevel.Framework.CNL;
using Sitecore.Shell.Applications.Dialogs.ItemLister;

namespace Aldevel.Framework.Pipelines
{
  public class SelectRenderingOptionsWrapper : ISelectRenderingOptions
  {
    private readonly SelectRenderingOptions m_SelectRenderingOptions;

    public bool ShowTree
    {
      get
      {
        return m_SelectRenderingOptions.ShowTree;
      }
      set
      {
        m_SelectRenderingOptions.ShowTree = value;
      }
    }

    public SelectRenderingOptionsWrapper(SelectRenderingOptions p_SelectRenderingOptions)
    {
      Precondition.NotNull(p_SelectRenderingOptions, () => p_SelectRenderingOptions);

      m_SelectRenderingOptions = p_SelectRenderingOptions;
    }
  }
}
