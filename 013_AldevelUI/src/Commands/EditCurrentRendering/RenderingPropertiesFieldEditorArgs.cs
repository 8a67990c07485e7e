using System;
using System.Collections.Specialized;
using Aldevel.Framework.Items;

namespace Aldevel.UI.Commands.EditCurrentRendering
{
  /// <summary>
  /// The rendering opened by the rendering properties field editor, with the client parameters that opened it.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class RenderingPropertiesFieldEditorArgs
  {
    public RenderingPropertiesFieldEditorArgs(NameValueCollection p_ClientParameters)
    {
      ClientParameters = p_ClientParameters;
    }

    public NameValueCollection ClientParameters { get; private set; }
    public string HandleName { get; set; }
    public string DeviceId { get; set; }
    public int SelectedIndex { get; set; }
    public ILayoutDefinition LayoutDefinition { get; set; }
    public IRenderingDefinition RenderingDefinition { get; set; }
    public IItem StandardValuesItem { get; set; }
  }
}
