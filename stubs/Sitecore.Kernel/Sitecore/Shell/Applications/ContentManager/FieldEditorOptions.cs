// Stand-in for the host's Sitecore.Shell.Applications.ContentManager.FieldEditorOptions: what the field editor dialog edits; options given a handle name can be found again by it.
using System.Collections.Concurrent;
using System.Collections.Generic;
using Sitecore.Data;
using Sitecore.Shell.Applications.ContentEditor;
using Sitecore.Text;

namespace Sitecore.Shell.Applications.ContentManager
{
    public class FieldEditorOptions
    {
        private static readonly ConcurrentDictionary<string, FieldEditorOptions> s_Handles = new ConcurrentDictionary<string, FieldEditorOptions>();

        private string m_HandleName;

        public FieldEditorOptions(IEnumerable<FieldDescriptor> fields)
        {
            Fields = new List<FieldDescriptor>(fields);
        }

        public List<FieldDescriptor> Fields { get; private set; }

        public string DialogTitle { get; set; }

        public bool PreserveSections { get; set; }

        public FieldEditorParameters Parameters { get; } = new FieldEditorParameters();

        public string HandleName
        {
            get { return m_HandleName; }
            set
            {
                m_HandleName = value;
                if (!string.IsNullOrEmpty(value))
                {
                    s_Handles[value] = this;
                }
            }
        }

        // The field editor dialog's URL; the dialog finds these options again by the "hdl" parameter.
        public UrlString ToUrlString()
        {
            if (string.IsNullOrEmpty(HandleName))
            {
                HandleName = System.Guid.NewGuid().ToString("N");
            }
            var url = new UrlString("/sitecore/shell/applications/field editor.aspx");
            url.Add("hdl", HandleName);
            return url;
        }

        public static FieldEditorOptions Parse(string handleName)
        {
            FieldEditorOptions options;
            return handleName != null && s_Handles.TryGetValue(handleName, out options) ? options : null;
        }
    }
}
