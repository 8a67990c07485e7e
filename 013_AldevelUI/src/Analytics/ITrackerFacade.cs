/*
 * Obsolete contract that turns automatic boosting state into boosting expression strings through a
 * field name translator, and lists the current visit's search queries.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Fields;
using Aldevel.UI.State;

namespace Aldevel.UI.Analytics
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface ITrackerFacade
  {
    IEnumerable<string> GenerateAutomaticBoostingExpressions(IFieldNameTranslator p_FieldNameTranslator, AutomaticBoostingState p_AutomaticBoostingState);

    IEnumerable<string> GetCurrentVisitSearchQueries();
  }
}
