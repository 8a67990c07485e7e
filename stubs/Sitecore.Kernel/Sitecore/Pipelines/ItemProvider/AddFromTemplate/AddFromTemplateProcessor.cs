// Stand-in for the host's Sitecore.Pipelines.ItemProvider.AddFromTemplate.AddFromTemplateProcessor: a processor of the pipeline that creates items from templates.
namespace Sitecore.Pipelines.ItemProvider.AddFromTemplate
{
    public abstract class AddFromTemplateProcessor
    {
        public abstract void Process(AddFromTemplateArgs args);
    }
}
