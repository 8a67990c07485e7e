/*
 * Adapts ReturnFieldEditorValuesArgs. It captures the dialog title, the edited item and the field
 * list when constructed, and only AbortPipeline still forwards to the args. The item is taken from
 * the first field's item URI only.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using FieldDescriptor = Sitecore.Data.FieldDescriptor;
using ReturnFieldEditorValuesArgs = Sitecore.Shell.Applications.ContentManager.ReturnFieldEditorValues.ReturnFieldEditorValuesArgs;

namespace Aldevel.Framework.Pipelines
{
  public class ReturnFieldEditorValuesArgsWrapper : IReturnFieldEditorValuesArgs
  {
    private readonly ReturnFieldEditorValuesArgs m_Args;

    private readonly IDatabaseFactory m_DatabaseFactory = new DatabaseFactory();

    public string DialogTitle
    {
      get;
      private set;
    }

    public IItem Item
    {
      get;
      private set;
    }

    public IEnumerable<IFieldDescriptor> Fields
    {
      get;
      private set;
    }

    public ReturnFieldEditorValuesArgsWrapper(ReturnFieldEditorValuesArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);
      Precondition.NotNull(p_Args.Options, () => p_Args.Options);

      m_Args = p_Args;

      FieldDescriptor firstField = m_Args.Options.Fields.FirstOrDefault();
      // With no fields, Item stays null.
      if (firstField != null)
      {
        IItemUri itemUri = new ItemUriWrapper(firstField.ItemUri);
        // Looked up through a DatabaseFactory created per wrapper instance.
        Item = m_DatabaseFactory.GetItem(itemUri);
      }

      // Select is lazy, so each read of Fields enumerates the captured Options.Fields collection
      // again and makes new wrappers.
      Fields = p_Args.Options.Fields.Select<FieldDescriptor, FieldDescriptorWrapper>(field => new FieldDescriptorWrapper(field));

      DialogTitle = p_Args.Options.DialogTitle;
    }

    public void AbortPipeline()
    {
      m_Args.AbortPipeline();
    }
  }
}
