// Stand-in for the host's Sitecore.Pipelines.GetPlaceholderRenderings.GetPlaceholderRenderingsArgs: the arguments of the pipeline listing the renderings a placeholder allows.
using System.Collections.Generic;
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Shell.Applications.Dialogs.ItemLister;

namespace Sitecore.Pipelines.GetPlaceholderRenderings
{
    public class GetPlaceholderRenderingsArgs : PipelineArgs
    {
        public GetPlaceholderRenderingsArgs(string placeholderKey, string layoutDefinition, Database contentDatabase, ID deviceId)
        {
            PlaceholderKey = placeholderKey;
            LayoutDefinition = layoutDefinition;
            ContentDatabase = contentDatabase;
            DeviceId = deviceId;
        }

        public string PlaceholderKey { get; private set; }

        public string LayoutDefinition { get; private set; }

        public Database ContentDatabase { get; private set; }

        public ID DeviceId { get; private set; }

        public bool HasPlaceholderSettings { get; set; }

        public List<Item> PlaceholderRenderings { get; set; }

        public SelectRenderingOptions Options { get; set; }
    }
}
