/*
 * Builds the field-editor dialog URL for a data-source pipeline. It takes the field descriptors
 * already on the arguments and gets an options object for them from the factory. It then copies
 * the title and handle name from the client parameters and adds a localized warning that shows the
 * data source's content path. The resulting URL string goes back into DialogURL. It expects
 * FieldDescriptors to already hold entries, such as those GetFieldDescriptors adds.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.Commands.EditCurrentRendering;
using Aldevel.UI.Helpers;

namespace Aldevel.UI.PipelineProcessors.GetDataSourceDialogURL
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class GetDialogURL
  {
    private readonly ILocalizedStringFetcher m_Labels;
    private readonly IRenderingParametersOptionsFactory m_Factory;
    private readonly IItemHelper m_ItemHelper;

    /// <summary>
    /// Wires the default factory, the default localized string fetcher and a new ItemHelper into
    /// the injectable constructor.
    /// </summary>
    public GetDialogURL()
      : this(new RenderingParametersOptionsFactory(), LocalizedStringFetcherFactory.GetDefault(), new ItemHelper())
    {
    }

    /// <summary>
    /// Rejects null dependencies up front, so Process can use them without checks.
    /// </summary>
    public GetDialogURL(IRenderingParametersOptionsFactory p_Factory, ILocalizedStringFetcher p_Labels, IItemHelper p_ItemHelper)
    {
      Precondition.NotNull(p_Factory, () => () => p_Factory);
      Precondition.NotNull(p_Labels, () => () => p_Labels);
      Precondition.NotNull(p_ItemHelper, () => () => p_ItemHelper);

      m_Labels = p_Labels;
      m_Factory = p_Factory;
      m_ItemHelper = p_ItemHelper;
    }

    public void Process(DataSourceDialogURLArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => () => p_Args);
      Precondition.NotNull(p_Args.FieldDescriptors, () => () => p_Args.FieldDescriptors);
      Precondition.NotNull(p_Args.ClientParameters, () => () => p_Args.ClientParameters);

      // Get a rendering parameter options object
      var l_Options = m_Factory.GetFieldEditorOptions(p_Args.FieldDescriptors);
      // Keeps section grouping in the field editor rather than flattening fields.
      l_Options.PreserveSections = true;
      // A missing "title" or "handleName" key passes through whatever the client parameter
      // collection returns for it.
      l_Options.DialogTitle = p_Args.ClientParameters["title"];
      l_Options.HandleName = p_Args.ClientParameters["handleName"];
      // The English text doubles as the lookup key. The localized result must keep the {0}
      // placeholder; with content path "/sitecore/content/Shared/Promo" the warning reads "...Item
      // path: /sitecore/content/Shared/Promo".
      l_Options.Parameters["warningtext"] = string.Format(m_Labels["This content item is shared. Item path: {0}"], p_Args.DataSource.Paths.ContentPath);

      // Build our dialog URL
      p_Args.DialogURL = l_Options.ToUrlString();
    }
  }
}
