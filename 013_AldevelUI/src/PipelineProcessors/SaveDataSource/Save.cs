/*
 * Writes the field editor's results back to the data source item. It parses the result handle into
 * field descriptors and sets each descriptor's value on its field inside one edit session.
 */
using System;
using System.Linq.Expressions;
using Aldevel.Framework;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Utils;
using Aldevel.UI.Commands.EditCurrentRendering;

namespace Aldevel.UI.PipelineProcessors.SaveDataSource
{
  /// <summary>
  /// Saves the data source sent in the <see cref="SaveDataSourceArgs"/> of the current pipeline.
  /// </summary>
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class Save
  {
    #region Members

    private readonly IFieldEditorResultParser m_ResultParser;

    #endregion

    public Save()
      : this(new FieldEditorResultParser())
    {
    }

    /// <summary>
    /// Injectable constructor; the parameterless one supplies a FieldEditorResultParser.
    /// </summary>
    public Save(IFieldEditorResultParser p_ResultParser)
    {
      Precondition.NotNull(p_ResultParser, () => () => p_ResultParser);

      m_ResultParser = p_ResultParser;
    }

    /// <summary>
    /// Processes the specified arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(SaveDataSourceArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => () => p_Args);

      var l_DataSource = p_Args.DataSource;
      // All field writes happen between BeginEdit and EndEdit.
      l_DataSource.BeginEdit();

      try
      {
        foreach (IFieldDescriptor l_Descriptor in m_ResultParser.Parse(p_Args.ResultHandle))
        {
          // Fields are matched by ID, so a descriptor's display name plays no part here.
          l_DataSource.SetFieldValue(l_Descriptor.FieldID, l_Descriptor.Value);
        }
      }
      finally
      {
        // EndEdit runs even if parsing or a field write throws, so the item is never left in edit
        // mode.
        l_DataSource.EndEdit();
      }
    }
  }
}
