// Stand-in for the host's Sitecore.Shell.Applications.WebEdit.RenderingParametersFieldEditorOptions: field editor options for a rendering's parameters.
using System.Collections.Generic;
using Sitecore.Data;
using Sitecore.Shell.Applications.ContentManager;

namespace Sitecore.Shell.Applications.WebEdit
{
    public class RenderingParametersFieldEditorOptions : FieldEditorOptions
    {
        public RenderingParametersFieldEditorOptions(IEnumerable<FieldDescriptor> fields)
            : base(fields)
        {
        }
    }
}
