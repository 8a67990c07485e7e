// Stand-in for the host's Sitecore.Shell.Framework.Pipelines.AddFromTemplate: the shell step that adds the item the "insert from template" dialog names ("templateID,name") under the item of the "id" parameter.
using Sitecore.Data;
using Sitecore.Data.Items;
using Sitecore.Web.UI.Sheer;

namespace Sitecore.Shell.Framework.Pipelines
{
    public class AddFromTemplate
    {
        public void Execute(ClientPipelineArgs args)
        {
            if (!args.HasResult)
            {
                return;
            }
            int comma = args.Result.IndexOf(',');
            Database database = Database.GetDatabase(args.Parameters["database"]);
            Item parent = database?.GetItem(args.Parameters["id"]);
            Item template = comma < 0 ? null : database?.GetItem(args.Result.Substring(0, comma));
            if (parent == null || template == null)
            {
                args.AbortPipeline();
                return;
            }
            Item item = database.AddItem(new Item(ID.NewID, args.Result.Substring(comma + 1), template.ID, parent.ID, database));
            args.Result = item.ID.ToString();
        }
    }
}
