/*
 * Publishes from a source database to target databases in the given languages, as a full republish
 * or a smart publish, and waits until it completes.
 */
using System.Collections.Generic;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Languages;

namespace Aldevel.Service.Api.IndexServiceBase.Sitecore
{
  internal interface IPublisher
  {
    void RepublishAndWait(IDatabaseWrapper p_Source, IEnumerable<IDatabaseWrapper> p_Targets, IEnumerable<ILanguageWrapper> p_Languages);
    void SmartPublishAndWait(IDatabaseWrapper p_Source, IEnumerable<IDatabaseWrapper> p_Targets, IEnumerable<ILanguageWrapper> p_Languages);
  }
}
