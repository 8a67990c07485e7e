/*
 * Acts as a pipeline processor for both content editor warnings and page editor notifications. It
 * wraps each Sitecore args object in its matching wrapper and passes it to the corresponding
 * base-class method, so both editors share that logic.
 */
using Aldevel.Framework.Processor;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.Pipelines.GetContentEditorWarnings;
using Sitecore.Pipelines.GetPageEditorNotifications;

namespace Aldevel.SearchProvider.Processors
{
  public class AldevelRecommendationsWarningProcessor : AbstractAldevelRecommendationsWarningProcessor,
                                                                IProcessor<GetContentEditorWarningsArgs>,
                                                                IProcessor<GetPageEditorNotificationsArgs>
  {
    #region IProcessor Members

    public void Process(GetContentEditorWarningsArgs p_Args)
    {
      base.ProcessContentEditorWarnings(new GetContentEditorWarningsArgsWrapper(p_Args));
    }

    public void Process(GetPageEditorNotificationsArgs p_Args)
    {
      base.ProcessPageEditorNotifications(new GetPageEditorNotificationsArgsWrapper(p_Args));
    }

    #endregion
  }
}
