/*
 * Where a rule applies: descendants, the entity itself, any, or Unknown.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Security
{
  [Serializable]
  public enum SitecoreWebServicePropagationType
  {
    Unknown,
    Descendants,
    Entity,
    Any
  }
}
