// Stand-in for the host's Sitecore.Pipelines.GetContentEditorWarnings.GetContentEditorWarningsArgs: the item shown in the content editor and the warnings gathered for it.
using System.Collections.Generic;
using Sitecore.Data.Items;

namespace Sitecore.Pipelines.GetContentEditorWarnings
{
    public class GetContentEditorWarningsArgs : PipelineArgs
    {
        public GetContentEditorWarningsArgs(Item item)
        {
            Item = item;
        }

        public Item Item { get; }

        public List<ContentEditorWarning> Warnings { get; } = new List<ContentEditorWarning>();

        public ContentEditorWarning Add(string title, string text)
        {
            var warning = new ContentEditorWarning { Title = title, Text = text };
            Warnings.Add(warning);
            return warning;
        }

        public class ContentEditorWarning
        {
            public string Title { get; set; }

            public string Text { get; set; }
        }
    }
}
