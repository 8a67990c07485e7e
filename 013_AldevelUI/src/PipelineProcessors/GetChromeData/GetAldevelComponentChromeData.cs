using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Utils;
using Aldevel.UI.PipelineProcessors.InheritsFromAldevelTemplate;
using Sitecore.Data;
using Sitecore.Pipelines.GetChromeData;

namespace Aldevel.UI.PipelineProcessors.GetChromeData
{
  /// <summary>
  /// A pipeline processor that adds chrome data for Aldevel component.
  /// </summary>
  [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class GetAldevelComponentChromeData : GetChromeDataProcessor
  {
    /// <summary>
    /// Rendering ID chrome data key.
    /// </summary>
    public const string RENDERING_ID_KEY = "renderingID";

    /// <summary>
    /// Defer refresh chrome data key.
    /// </summary>
    public const string DEFER_REFRESH_KEY = "aldevelDeferRefresh";

    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    private readonly ISitecoreContext m_SitecoreContext;
    private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;

    /// <summary>
    /// Constructor.
    /// </summary>
    public GetAldevelComponentChromeData() : this(new SitecoreContextWrapper(), new PipelineRunnerHandler(new PipelineRunner()))
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    /// <param name="p_SitecoreContext">The Sitecore context.</param>
    /// <param name="p_PipelineRunnerHandler">The pipeline runner handler.</param>
    public GetAldevelComponentChromeData(ISitecoreContext p_SitecoreContext, IPipelineRunnerHandler p_PipelineRunnerHandler)
    {
      Precondition.NotNull(p_SitecoreContext, () => p_SitecoreContext);
      Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

      m_SitecoreContext = p_SitecoreContext;
      m_PipelineRunnerHandler = p_PipelineRunnerHandler;
    }

    /// <summary>
    /// Pipeline processor method.
    /// </summary>
    /// <param name="p_Args"></param>
    public override void Process(GetChromeDataArgs p_Args)
    {
      Precondition.NotNull(p_Args, () => p_Args);

      Process(new GetChromeDataArgsWrapper(p_Args));
    }

    /// <summary>
    /// Processes the wrapped arguments.
    /// </summary>
    /// <param name="p_Args">The arguments.</param>
    public void Process(IGetChromeDataArgs p_Args)
    {
      s_Logger.TraceEntering("Process");

      Precondition.NotNull(p_Args, () => p_Args);

      if (p_Args.ChromeData.Custom.ContainsKey(RENDERING_ID_KEY))
      {
        // A non-string value in the custom data becomes null here and reaches the ID parse below.
        var renderingId = p_Args.ChromeData.Custom[RENDERING_ID_KEY] as string;
        // The ID is normalized before lookup, because a raw 32-digit value such as
        // "0c0e520a3cd5496f96cb9373bfb9e04a" would not be in the hyphenated form the lookup needs.
        renderingId = FixRenderingIdFormat(renderingId);
        s_Logger.Trace("Processing item: {0}", renderingId);
        var item = m_SitecoreContext.GetCurrentDatabase().GetItem(renderingId);

        if (item != null && IsAldevelComponent(item))
        {
          s_Logger.Trace("Item uses one of the Aldevel templates. Adding flag for deferred refresh.");
          // Add throws if the key is already present, so this processor must run at most once per
          // chrome data set.
          p_Args.ChromeData.Custom.Add(DEFER_REFRESH_KEY, true);
        }
      }

      s_Logger.TraceExiting("Process");
    }

    private bool IsAldevelComponent(IItem p_Item)
    {
      s_Logger.TraceEntering("IsAldevelComponent");

      var args = new InheritsFromAldevelTemplateArgs(p_Item);

      // The pipeline fills InheritsFromAldevel on the args object, so the result is read from args
      // only after it has run.
      m_PipelineRunnerHandler.RunPipeline(args);

      s_Logger.TraceExiting("IsAldevelComponent");

      return args.InheritsFromAldevel;
    }

    private string FixRenderingIdFormat(string p_RenderingId)
    {
      // We need the hyphen format. The ID can be in a format like "0c0e520a3cd5496f96cb9373bfb9e04a" which isn't correct.
      var id = new ID(p_RenderingId);

      // Guid.ToString() with no format gives the lowercase hyphenated form, without braces.
      return id.Guid.ToString();
    }
  }
}
