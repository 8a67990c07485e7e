using System;
using System.Collections.Generic;
using Aldevel.Framework.Fields.ContentEditor;
using Sitecore.Pipelines;

namespace Aldevel.UI.PipelineProcessors.GetContentEditorFields
{
  /// <summary>
  /// Pipeline argument interface for the GetContentEditorFields pipeline.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IGetContentEditorFieldsArgs
  {
    /// <summary>
    /// The list of sections for the item.
    /// </summary>
    IList<ISection> Sections { get; }
  }
}
