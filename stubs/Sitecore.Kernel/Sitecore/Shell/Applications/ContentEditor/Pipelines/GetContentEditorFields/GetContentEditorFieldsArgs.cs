// Stand-in for the host's Sitecore.Shell.Applications.ContentEditor.Pipelines.GetContentEditorFields.GetContentEditorFieldsArgs: the sections and fields the content editor is about to show.
using Sitecore.Pipelines;
using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Sitecore.Shell.Applications.ContentEditor.Pipelines.GetContentEditorFields
{
    public class GetContentEditorFieldsArgs : PipelineArgs
    {
        public Sections Sections { get; set; } = new Sections();
    }
}
