using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.UI.Components.ExperienceEditor.Commands.EditDatasource;
using Aldevel.UI.Components.ExperienceEditor.Dependencies;
using Aldevel.UI.Components.ExperienceEditor.Exceptions;
using Sitecore.Data;
using Sitecore.Globalization;
using Sitecore.Shell.Framework.Commands;
using Sitecore.Text;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI.Components.ExperienceEditor.Commands
{
  /// <summary>
  /// This class is a copy of Sitecore.Shell.Applications.WebEdit.Commands.OpenEditDataSource.
  /// The dialog used by this class ignores the "preserveSections" parameter of the field editor.
  /// The rationale for this class was to re-use the ignored parameter.
  /// The only modification made to this class is thus to append the page designer to the passed preserveSections parameter.
  /// Adding the page designer does not remove other sections from the dialog and therefore keeps the field editor behaviour on the show/hide of sections.
  /// </summary>
  public class OpenEditDataSource : Command
  {
    private readonly ISitecoreContext m_Context;
    private readonly IEditDataSourceActionFactory m_EditDataSourceActionFactory;

    /// <summary>
    /// Initializes a new instance of the <see cref="OpenEditDataSource"/> class.
    /// </summary>
    public OpenEditDataSource()
      : this(StaticExperienceEditorServiceFetcher.GetService<ISitecoreContext>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpenEditDataSource"/> class.
    /// </summary>
    /// <param name="p_Context">The context.</param>
    public OpenEditDataSource(ISitecoreContext p_Context)
      : this(p_Context, StaticExperienceEditorServiceFetcher.GetService<IEditDataSourceActionFactory>())
    {
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="OpenEditDataSource"/> class.
    /// </summary>
    /// <param name="p_Context">The context.</param>
    /// <param name="p_EditDataSourceActionFactory">The edit data source action factory.</param>
    internal OpenEditDataSource(ISitecoreContext p_Context, IEditDataSourceActionFactory p_EditDataSourceActionFactory)
    {
      Precondition.NotNull(p_Context, () => p_Context);
      Precondition.NotNull(p_EditDataSourceActionFactory, () => p_EditDataSourceActionFactory);

      m_Context = p_Context;
      m_EditDataSourceActionFactory = p_EditDataSourceActionFactory;
    }

    /// <summary>
    /// Executes the command in the specified context.
    /// </summary>
    /// <param name="p_Context">The p_Context.</param>
    public override void Execute(CommandContext p_Context)
    {
      // The Sitecore context is wrapped so that the rest of the logic runs against the interface
      // overload.
      Precondition.NotNull(p_Context, () => p_Context);

      ICommandContext commandContext = new CommandContextWrapper(p_Context);

      Execute(commandContext);
    }

    /// <summary>
    /// Executes the command in the specified context.
    /// </summary>
    /// <param name="p_Context">The p_Context.</param>
    public void Execute(ICommandContext p_Context)
    {
      Precondition.NotNull(p_Context, () => p_Context);
      // Only the first item is examined below, but an empty list is rejected here first.
      Precondition.EnumerableNotEmpty(p_Context.Items, () => p_Context.Items);

      // The command stops when the first item fails the check in IsItemADataSource, and no dialog
      // is opened.
      if (!IsItemADataSource(p_Context.Items))
      {
        throw new DataSourceNotSetException();
      }

      // handleName is added before the caller's parameters, so a caller value for the same key is
      // appended to it rather than replacing it.
      NameValueCollection parameters = new NameValueCollection { { "handleName", "PageDesigner" } };
      parameters.Add(p_Context.Parameters);

      Language sourceItemLanguage;
      // When no item language is found, the parameter is left out, and the action works without
      // it.
      if (TryGetSourceItemLanguage(p_Context.Items, out sourceItemLanguage))
      {
        parameters.Add(EditDataSourceAction.s_SourceItemLanguageParameter, sourceItemLanguage.ToString());
      }

      // Runs the action's Run method as a Sheer client pipeline, so the dialog can post back to it
      // and resume later.
      m_Context.ClientPage.Start(m_EditDataSourceActionFactory.Create(), "Run", new ClientPipelineArgs(parameters));
    }

    /// <summary>
    /// Determines whether the given item is a data source.
    /// </summary>
    /// <param name="p_Items">The p_Items.</param>
    /// <returns></returns>
    private bool IsItemADataSource(IEnumerable<IItem> p_Items)
    {
      bool isDataSource = true;
      if (p_Items != null)
      {
        // Only the first item is used. A null first item skips the layout check.
        IItem item = p_Items.FirstOrDefault();
        isDataSource = item != null && item.Visualization != null && item.Visualization.Layout != null;
      }

      return !isDataSource;
    }

    /// <summary>
    /// Tries to get the source item language from an enumeration of items.
    /// </summary>
    /// <param name="p_Items">The item enumeration.</param>
    /// <param name="p_Language">The language.</param>
    /// <returns>Whether the language could be found or not.</returns>
    private bool TryGetSourceItemLanguage(IEnumerable<IItem> p_Items, out Language p_Language)
    {
      // Language.Current is only a placeholder value for the out parameter. Callers must rely on
      // the return value.
      p_Language = Language.Current;
      bool result = false;

      if (p_Items != null)
      {
        IItem item = p_Items.FirstOrDefault();
        if (item != null)
        {
          p_Language = item.Language;
          result = true;
        }
      }

      return result;
    }
  }
}
