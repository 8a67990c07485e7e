/*
 * Replaces the inherited add-from-template step when the platform needs it. Execute asks the
 * feature resolver whether the add-from-template processor is supported; if so the base
 * implementation runs, otherwise a local copy does. That copy splits the dialog result into
 * template ID and name, then resolves the parent item and the template in the database named by
 * the parameters. It checks create access, creates the item through the workflow, and hands the
 * new item's ID to the next processor.
 */
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.CNL;
using Aldevel.UI.Controls.Dependencies;
using Sitecore;
using Sitecore.Configuration;
using Sitecore.Data.Items;
using Sitecore.Diagnostics;
using Sitecore.Shell.Framework.Pipelines;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Controls.Compatibility
{
  /// <summary>
  /// Child class of pipeline <see cref="AddFromTemplate"/>.
  /// In order to fix a bug related to a colliding ID when adding an item from a template.
  /// </summary>
  public class AddFromTemplatePatch : AddFromTemplate
  {
    /// <summary>
    /// Set once in the constructor and only queried to choose which implementation Execute runs.
    /// </summary>
    private readonly ISitecoreFeaturesResolver m_SitecoreFeaturesResolver;

    /// <summary>
    /// Initializes a new instance of the <see cref="AddFromTemplatePatch"/> class.
    /// </summary>
    public AddFromTemplatePatch()
      : this(StaticControlsServiceFetcher.GetService<ISitecoreFeaturesResolver>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="AddFromTemplatePatch"/> class.
    /// </summary>
    /// <param name="p_SitecoreFeaturesResolver">Sitecore feature resolver.</param>
    public AddFromTemplatePatch(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver)
    {
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => () => p_SitecoreFeaturesResolver);

      m_SitecoreFeaturesResolver = p_SitecoreFeaturesResolver;
    }

    /// <summary>
    /// The run.
    /// </summary>
    /// <param name="p_Args">
    /// The arguments.
    /// </param>
    public void Execute(ClientPipelineArgs p_Args)
    {
      if (ShouldExecuteFixedVersion())
      {
        ExecuteWithWorkaround(p_Args);
        return;
      }

      base.Execute(p_Args);
    }

    private bool ShouldExecuteFixedVersion()
    {
      // Inverted: true means the platform lacks support, so the workaround runs.
      return !m_SitecoreFeaturesResolver.SupportAddFromTemplateProcessor();
    }

    private void ExecuteWithWorkaround(ClientPipelineArgs p_Args)
    {
      Assert.ArgumentNotNull(p_Args, "args");
      // Without a dialog result there is nothing to create; the method returns without aborting
      // the pipeline.
      if (!p_Args.HasResult)
      {
        return;
      }

      // The result must be "templateID,name" and only the first comma splits; for example "X,Home,
      // Page" gives template ID "X" and name "Home, Page".
      int i = p_Args.Result.IndexOf(',');
      Assert.IsTrue(i >= 0, "Invalid return value from dialog");

      string templateID = StringUtil.Left(p_Args.Result, i);
      string name = StringUtil.Mid(p_Args.Result, i + 1);

      // The database, parent ID and language come from pipeline parameters, not from the result
      // string.
      Sitecore.Data.Database database = Factory.GetDatabase(p_Args.Parameters["database"]);

      string id = p_Args.Parameters["id"];
      string language = p_Args.Parameters["language"];
      Item parent = database.Items[id, Sitecore.Globalization.Language.Parse(language)];
      if (parent == null)
      {
        // Each failed check alerts the user and aborts, so later processors never run.
        SheerResponse.Alert("Parent item not found.");
        p_Args.AbortPipeline();
        return;
      }

      if (!parent.Access.CanCreate())
      {
        SheerResponse.Alert("You do not have permission to create items here.");
        p_Args.AbortPipeline();
        return;
      }

      Item template = database.GetItem(templateID);
      if (template == null)
      {
        SheerResponse.Alert("Item not found.");
        p_Args.AbortPipeline();
        return;
      }

      // Records the chosen template in the shell history.
      Sitecore.Shell.Framework.History.Template = template.ID.ToString();

      Item item;
      // An item based on the Template template is created as a template; anything else is cast to
      // BranchItem and created as a branch.
      if (template.TemplateID == Sitecore.TemplateIDs.Template)
      {
        Log.Audit(this, "Add from template: {0}", new[] { AuditFormatter.FormatItem(template) });
        var templateItem = (TemplateItem)template;
        item = Context.Workflow.AddItem(name, templateItem, parent);
      }
      else
      {
        Log.Audit(this, "Add from branch: {0}", new[] { AuditFormatter.FormatItem(template) });
        var branchItem = (BranchItem)template;
        item = Context.Workflow.AddItem(name, branchItem, parent);
      }

      // The next processor receives the new item's ID as Result; a null item from the workflow
      // aborts instead.
      p_Args.CarryResultToNextProcessor = true;
      if (item == null)
      {
        p_Args.AbortPipeline();
      }
      else
      {
        p_Args.Result = item.ID.ToString();
      }
    }
  }
}
