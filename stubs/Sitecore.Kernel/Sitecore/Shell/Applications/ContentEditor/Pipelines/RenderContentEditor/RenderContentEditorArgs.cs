// Stand-in for the host's Sitecore.Shell.Applications.ContentEditor.Pipelines.RenderContentEditor.RenderContentEditorArgs: the sections about to be rendered.
using Sitecore.Pipelines;
using Sitecore.Shell.Applications.ContentManager.Editor;

namespace Sitecore.Shell.Applications.ContentEditor.Pipelines.RenderContentEditor
{
    public class RenderContentEditorArgs : PipelineArgs
    {
        public Sections Sections { get; set; } = new Sections();
    }
}
