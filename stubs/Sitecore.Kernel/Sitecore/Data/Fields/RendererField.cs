// Stand-in for the host's Sitecore.Data.Fields.RendererField: a field naming a renderer.
namespace Sitecore.Data.Fields
{
    public class RendererField : CustomField
    {
        public RendererField(Field innerField) : base(innerField)
        {
        }
    }
}
