using System;
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.SearchProvider.Licensing.Utilities;

namespace Aldevel.SearchProvider.Processors.ContentEditor
{
  public sealed partial class HideContentEditorFields
  {
    /// <summary>
    /// The fields hidden while the proxy is bypassed are listed in <see cref="ProxyBypassedActions"/>.
    /// </summary>
    public HideContentEditorFields(RestEndpointConfigurationFactory p_RestEndpointConfigurationFactory)
    {
      Precondition.NotNull(p_RestEndpointConfigurationFactory, () => p_RestEndpointConfigurationFactory);

      m_RestEndpointConfiguration = new Lazy<RestEndpointConfiguration>(p_RestEndpointConfigurationFactory.GetConfiguration);
      m_RemoveActions = new List<RemoveActions> { ProxyBypassedActions() };
    }

    // The editor sections and fields of the proxy settings are not part of this code base; none is listed.
    private RemoveActions ProxyBypassedActions()
    {
      return new RemoveActions(IsProxyBypassed);
    }
  }
}
