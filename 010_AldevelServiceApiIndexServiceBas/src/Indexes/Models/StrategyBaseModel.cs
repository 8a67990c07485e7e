/*
 * Holds the type of one strategy extracted from an index's configuration node.
 */
namespace Aldevel.Service.Api.IndexServiceBase.Indexes.Models
{
  using System;

  internal class StrategyBaseModel
  {
    internal String Type { get; set; }
  }
}
