/*
 * Arguments carrying a field editor's dialog title, item and field descriptors, with a call to
 * abort the pipeline.
 */
using System.Collections.Generic;
using Aldevel.Framework.Items;

namespace Aldevel.Framework.Pipelines
{
  public interface IReturnFieldEditorValuesArgs
  {
    string DialogTitle { get; }
    IItem Item { get; }
    IEnumerable<IFieldDescriptor> Fields { get; }

    void AbortPipeline();
  }
}
