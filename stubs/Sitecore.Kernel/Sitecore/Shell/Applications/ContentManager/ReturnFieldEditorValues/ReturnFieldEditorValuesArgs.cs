// Stand-in for the host's Sitecore.Shell.Applications.ContentManager.ReturnFieldEditorValues.ReturnFieldEditorValuesArgs: the arguments of the pipeline that takes the field editor's values.
using Sitecore.Web.UI.Sheer;

namespace Sitecore.Shell.Applications.ContentManager.ReturnFieldEditorValues
{
    public class ReturnFieldEditorValuesArgs : ClientPipelineArgs
    {
        public ReturnFieldEditorValuesArgs(FieldEditorOptions options)
        {
            Options = options;
        }

        public FieldEditorOptions Options { get; private set; }
    }
}
