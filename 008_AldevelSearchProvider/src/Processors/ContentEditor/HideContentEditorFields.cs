/*
 * Runs while the content editor is rendered and hands its sections to each configured remove
 * action in list order. The class also holds a lazily loaded REST endpoint configuration, whose
 * proxy bypass flag IsProxyBypassed reports.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing.Utilities;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Diagnostics;
using Sitecore.Shell.Applications.ContentEditor.Pipelines.RenderContentEditor;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Processors.ContentEditor
{
  public sealed partial class HideContentEditorFields
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    private readonly Lazy<RestEndpointConfiguration> m_RestEndpointConfiguration;
    private readonly IList<RemoveActions> m_RemoveActions;

    public HideContentEditorFields() : this(new RestEndpointConfigurationFactory())
    {
    }

    public void Process(RenderContentEditorArgs p_Args)
    {
      s_Logger.TraceEntering(nameof(Process));

      Precondition.NotNull(p_Args, () => p_Args);

      // Every action gets the same Sections object, so whatever one action changes in it is seen
      // by the later ones.
      m_RemoveActions.ForEach(action => action.Process(p_Args.Sections));

      s_Logger.TraceExiting(nameof(Process));
    }

    private bool IsProxyBypassed()
    {
      // Reading Value creates the configuration on the first call only; later calls reuse it.
      return m_RestEndpointConfiguration.Value.BypassAldevelForSitecoreProxy;
    }
  }
}
