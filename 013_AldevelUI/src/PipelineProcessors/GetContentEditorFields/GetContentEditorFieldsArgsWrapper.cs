/*
 * Adapts the Sitecore content editor field pipeline arguments to IGetContentEditorFieldsArgs, so a
 * processor like HideExternalCollectionsFieldProcessor can work on wrapped sections.
 */
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.ContentEditor;
using Sitecore.Shell.Applications.ContentEditor.Pipelines.RenderContentEditor;

namespace Aldevel.UI.PipelineProcessors.GetContentEditorFields
{
  /// <summary>
  /// Wrapper for <see cref="Sitecore.Shell.Applications.ContentEditor.Pipelines.GetContentEditorFields.GetContentEditorFieldsArgs"/>.
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class GetContentEditorFieldsArgsWrapper : IGetContentEditorFieldsArgs
  {
    private readonly Sitecore.Shell.Applications.ContentEditor.Pipelines.GetContentEditorFields.GetContentEditorFieldsArgs m_Args;

    /// <summary>
    /// Each read builds a new list of new SectionWrapper objects, so adding or removing entries in
    /// the returned list never changes m_Args.Sections.
    /// </summary>
    public IList<ISection> Sections => m_Args.Sections.Select(section => new SectionWrapper(section)).ToList<ISection>();

    public GetContentEditorFieldsArgsWrapper(Sitecore.Shell.Applications.ContentEditor.Pipelines.GetContentEditorFields.GetContentEditorFieldsArgs p_Args)
    {
      // A null argument is rejected here rather than on the first Sections read.
      Precondition.NotNull(p_Args, () => p_Args);

      m_Args = p_Args;
    }
  }
}
