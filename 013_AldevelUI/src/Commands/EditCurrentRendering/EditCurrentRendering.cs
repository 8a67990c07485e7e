/*
 * Handles the command that edits the current rendering. It takes the first item in the command
 * context and starts one of two Sheer client pipelines. Items whose template passes
 * IsTemplateDerivedFromAldevel go to EditDataSource with their ID as the datasource. All other
 * items go to EditRenderingProperties, after the page's JSON layout is converted to XML, stored in
 * session under PageDesigner, and searched for the index of the rendering.
 */
using System;
using System.Collections.Specialized;
using System.Linq;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.UI.Commands.EditCurrentRendering.Actions;
using Sitecore.Data;
using Sitecore.Shell.Framework.Commands;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Commands.EditCurrentRendering
{
  /// <summary>
  /// Command that opens the data source dialog for items whose template passes
  /// IsTemplateDerivedFromAldevel, and the rendering properties dialog for everything else.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class EditCurrentRendering : Command
  {
    public EditCurrentRendering()
      : this(new SitecoreContextWrapper(), new WebUtilWrapper(), new LayoutDefinitionWrapper(), new WebEditUtilWrapper())
    {
    }

    public EditCurrentRendering(ISitecoreContext p_Context, IWebUtil p_WebUtil, ILayoutDefinition p_LayoutDefinition,
      IWebEditUtil p_WebEditUtil)
    {
      Precondition.NotNull(p_Context, () => p_Context);
      Precondition.NotNull(p_WebUtil, () => p_WebUtil);
      Precondition.NotNull(p_LayoutDefinition, () => p_LayoutDefinition);
      Precondition.NotNull(p_WebEditUtil, () => p_WebEditUtil);

      m_Context = p_Context;
      m_WebUtil = p_WebUtil;
      m_LayoutDefinition = p_LayoutDefinition;
      m_WebEditUtil = p_WebEditUtil;
    }

    public override void Execute(CommandContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);

      ICommandContext context = new CommandContextWrapper(p_Context);
      Execute(context);
    }

    public void Execute(ICommandContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);
      Precondition.EnumerableNotEmpty(p_Context.Items, () => p_Context.Items);

      IItem item = p_Context.Items.First();

      var parameters = new NameValueCollection();
      // PageDesigner is both the handle passed on and the session key used by the SetSessionValue
      // call below, which is how EditRenderingProperties finds the layout.
      parameters["handleName"] = "PageDesigner";

      if (SitecoreUtilities.IsTemplateDerivedFromAldevel(item.Template))
      {
        parameters["datasource"] = item.ID.ToString();
        // NameValueCollection.Add(NameValueCollection) appends rather than replaces, so a context
        // parameter whose key is already set here yields a comma-joined value.
        parameters.Add(p_Context.Parameters);
        // The action objects are built with their default constructors, not with the collaborators
        // injected into this command.
        m_Context.ClientPage.Start(new EditDataSource(), "Run", new ClientPipelineArgs(parameters));
      }
      else
      {
        string layout = m_WebUtil.GetFormValue("scLayout");
        // The device ID arrives in short form in the scDeviceID form field and is decoded to the
        // full ID string that GetDevice is given.
        string deviceId = ShortID.Decode(m_WebUtil.GetFormValue("scDeviceID"));
        string referenceId = p_Context.Parameters["referenceId"];
        string xmlLayout = m_WebEditUtil.ConvertJSONLayoutToXML(layout);

        // If the JSON layout converts to an empty string, the command ends without opening any
        // dialog.
        if (!string.IsNullOrEmpty(xmlLayout))
        {
          m_WebUtil.SetSessionValue("PageDesigner", xmlLayout);
          var definition = m_LayoutDefinition.Parse(xmlLayout);
          // The position of the rendering with this referenceId within the device's renderings is
          // passed on as selectedIndex.
          int selectedIndex = definition.GetDevice(deviceId).GetIndex(referenceId);

          parameters["deviceId"] = deviceId;
          parameters["selectedIndex"] = selectedIndex.ToString();
          parameters.Add(p_Context.Parameters);

          m_Context.ClientPage.Start(new EditRenderingProperties(), "Run", new ClientPipelineArgs(parameters));
        }
      }
    }

    private readonly ISitecoreContext m_Context;
    private readonly IWebUtil m_WebUtil;
    private readonly ILayoutDefinition m_LayoutDefinition;
    private readonly IWebEditUtil m_WebEditUtil;
  }
}
