// Stand-in for the host's Sitecore.Pipelines.GetRenderingDatasource.GetRenderingDatasourceArgs: what the editor's data source dialog is opened for.
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Pipelines.GetRenderingDatasource
{
    public class GetRenderingDatasourceArgs : PipelineArgs
    {
        public GetRenderingDatasourceArgs(Item renderingItem, Database contentDatabase)
        {
            RenderingItem = renderingItem;
            ContentDatabase = contentDatabase;
        }

        public Item RenderingItem { get; private set; }

        public Database ContentDatabase { get; private set; }

        public string ContextItemPath { get; set; }

        public string CurrentDatasource { get; set; }

        public string DialogUrl { get; set; }
    }
}
