/*
 * Read-only contract for an omnibox result list rendering that joins the base model and field
 * translator contracts and adds filter rules, an extra expression, a header title and a result
 * count.
 */
using System;
using System.Collections.Generic;
using Aldevel.UI.Helpers;
using Aldevel.UI.Rules;
using Sitecore.Rules;

namespace Aldevel.UI.Mvc.Models
{
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IOmniboxResultListModel : IBaseModel, IAldevelFieldTranslator
  {
    IEnumerable<AldevelRule<RuleContext>> FilterRules { get; }

    string AdditionalExpression { get; }

    string HeaderTitle { get; }

    int NumberOfResults { get; }

    [Obsolete("This property is now computed client-side.")]
    int OmniboxDataRowOrderingIndex { get; }
  }
}
