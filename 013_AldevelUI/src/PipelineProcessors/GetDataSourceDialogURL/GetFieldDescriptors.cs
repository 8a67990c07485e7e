/*
 * Reads the pipe-separated "fields" client parameter, asks the injected field helper which of
 * those names are editable fields of the data source item's template, and adds one descriptor per
 * returned field to the arguments. Each descriptor is built from the data source item and the
 * field name.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.UI.Commands.EditCurrentRendering;

using Aldevel.UI.Helpers;

namespace Aldevel.UI.PipelineProcessors.GetDataSourceDialogURL
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class GetFieldDescriptors
  {
    private readonly IFieldHelper m_FieldHelper;

    /// <summary>
    /// Chains to the injecting constructor with a default FieldHelper.
    /// </summary>
    public GetFieldDescriptors()
      : this(new FieldHelper())
    {
    }

    public GetFieldDescriptors(IFieldHelper p_FieldHelper)
    {
      Precondition.NotNull(p_FieldHelper, () => () => p_FieldHelper);
      m_FieldHelper = p_FieldHelper;
    }

    /// <summary>
    /// Processes the specified arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(DataSourceDialogURLArgs p_Args)
    {
      // DataSource is checked because Process later reads its Template.Fields.
      Precondition.NotNull(p_Args, () => () => p_Args);
      Precondition.NotNull(p_Args.ClientParameters, () => () => p_Args.ClientParameters);
      Precondition.NotNull(p_Args.DataSource, () => () => p_Args.DataSource);

      // Get the field names from the clientParameters.
      var l_FieldNames = SitecoreUtilities.SplitPipeSeparatedString(p_Args.ClientParameters["fields"] ?? "");

      // Convert the names to descriptors so we can link them back to our widget.
      foreach (IFieldDescriptor l_Descriptor in m_FieldHelper.GetEditableFields(p_Args.DataSource.Template.Fields, l_FieldNames).Select(field => new FieldDescriptorWrapper(p_Args.DataSource, field.Name)))
      {
        // Descriptors are added to the existing FieldDescriptors collection; the collection itself
        // is not replaced.
        p_Args.FieldDescriptors.Add(l_Descriptor);
      }
    }
  }
}
