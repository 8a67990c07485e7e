/*
 * Holds two switches, debug output and did-you-mean suggestions, both turned on by the constructor
 * and settable afterwards.
 */
using System;

namespace Aldevel.SearchProvider.LinqBase
{
  [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
  public class AldevelQueryResultsOptions
  {

    public AldevelQueryResultsOptions()
    {
      this.EnableDebug = true;
      this.EnableDidYouMean = true;
    }

    public bool EnableDebug { get; set; }
    public bool EnableDidYouMean { get; set; }
  }
}
