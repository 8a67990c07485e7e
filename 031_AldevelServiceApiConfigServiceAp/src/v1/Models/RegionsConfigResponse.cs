/*
 * Wraps a list of RegionConfigModel entries, settable only within this assembly.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.ConfigService.Api.v1.Models
{
  public class RegionsConfigResponse
  {
    public IList<RegionConfigModel> Regions { get; internal set; }
  }
}
