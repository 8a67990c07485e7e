// Stand-in for the host's Sitecore.Pipelines.PreprocessRequest.PreprocessRequestProcessor: the base of the preprocessRequest pipeline's processors.
namespace Sitecore.Pipelines.PreprocessRequest
{
    public abstract class PreprocessRequestProcessor
    {
        public abstract void Process(PreprocessRequestArgs args);
    }
}
