/*
 * Runs as a two-pass Sheer client pipeline step that edits a rendering's data source item. On the
 * first pass the getDataSourceDialogURL pipeline fills in a dialog URL, which is opened modally
 * before the step waits. On the postback the dialog's result handle and the item are handed to the
 * saveDatasource pipeline.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Commands.EditCurrentRendering.Actions
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class EditDataSource
  {
    private readonly IPipelineRunner m_PipelineRunner;
    private readonly ISheerResponse m_SheerResponse;
    private readonly ISitecoreContext m_Context;

    public EditDataSource()
      : this(new PipelineRunner(), new SheerResponseWrapper(), new SitecoreContextWrapper())
    {
    }

    public EditDataSource(IPipelineRunner p_PipelineRunner, ISheerResponse p_SheerResponse, ISitecoreContext p_Context)
    {
      Precondition.NotNull(p_PipelineRunner, () => p_PipelineRunner);
      Precondition.NotNull(p_SheerResponse, () => p_SheerResponse);
      Precondition.NotNull(p_Context, () => p_Context);

      m_PipelineRunner = p_PipelineRunner;
      m_SheerResponse = p_SheerResponse;
      m_Context = p_Context;
    }

    public void Run(ClientPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      Run(new ClientPipelineArgsWrapper(p_Args));
    }

    public void Run(IClientPipelineArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      // The item is looked up again from the datasource parameter on every pass rather than kept
      // in a field.
      IItem item = p_Args.Database.GetItem(p_Args.Parameters["datasource"]);

      if (!p_Args.IsPostBack)
      {
        var uiArgs = new DataSourceDialogURLArgs(p_Args.Parameters);
        uiArgs.DataSource = item;

        m_PipelineRunner.Run("getDataSourceDialogURL", uiArgs);
        // Opens a 720 by 480 dialog at the URL that the pipeline run just before set on uiArgs.
        m_SheerResponse.ShowModalDialog(uiArgs.DialogURL, "720", "480", "", true);

        p_Args.WaitForPostBack();
      }
      else
      {
        // A postback without a result saves nothing and ends the step.
        if (p_Args.HasResult)
        {
          var args = new SaveDataSourceArgs
          {
            ResultHandle = p_Args.Result,
            DataSource = item
          };

          m_Context.ClientPage.Start("saveDatasource", args);
        }
      }
    }
  }
}
