// Stand-in for the host's Sitecore.Mvc.Presentation.IRenderingModel: a rendering's model, created by the host and initialized with the rendering.
namespace Sitecore.Mvc.Presentation
{
    public interface IRenderingModel
    {
        void Initialize(Rendering rendering);
    }
}
