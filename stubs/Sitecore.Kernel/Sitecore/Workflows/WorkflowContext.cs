// Stand-in for the host's Sitecore.Workflows.WorkflowContext: adds items as the shell does; the stand-in's items enter no workflow.
using Sitecore.Data;
using Sitecore.Data.Items;

namespace Sitecore.Workflows
{
    public class WorkflowContext
    {
        public Item AddItem(string name, TemplateItem template, Item parent)
        {
            return parent.Database.AddItem(new Item(ID.NewID, name, template.ID, parent.ID, parent.Database));
        }

        /// <summary>Adds an item of the branch's template with copies of the branch's children.</summary>
        public Item AddItem(string name, BranchItem branch, Item parent)
        {
            Item item = parent.Database.AddItem(new Item(ID.NewID, name, branch.InnerItem.TemplateID, parent.ID, parent.Database) { BranchId = branch.InnerItem.ID });
            foreach (Item child in branch.InnerItem.GetChildren())
            {
                AddItem(child.Name, child.Template, item);
            }
            return item;
        }
    }
}
