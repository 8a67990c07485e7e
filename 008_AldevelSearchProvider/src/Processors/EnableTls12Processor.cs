/*
 * Adds TLS 1.2 to the enabled ServicePointManager protocols, keeping any already set, whenever
 * this Sitecore pipeline processor runs.
 */
using Sitecore.Pipelines;
using System.Net;
using System.Security.Authentication;

namespace Aldevel.SearchProvider.Processors
{
  public class EnableTls12Processor
  {
    public void Process(PipelineArgs p_Args)
    {
      ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
    }
  }
}
