namespace Aldevel.Service.Api.IndexServiceBase.Indexes.Models
{
  using System.Collections.Generic;

  /// <summary>
  /// A wrapper for the list of indexes returned by GetAldevelIndexes.
  /// </summary>
  internal class IndexesBaseModel
  {
    internal IList<IndexBaseModel> Indexes { get; set; }
  }
}
