/*
 * Empty class with no members; wrappers receive it in GetQueryNode when building query nodes.
 */
using Aldevel.Framework.CNL;
using Aldevel.SearchProvider;
using Aldevel.UI.Core.Rules.QueryNodes;
using Aldevel.UI.Core.Rules.QueryNodes.Builders;
using Sitecore.Collections;
using Sitecore.Rules;

namespace Aldevel.UI.Core.Rules
{
    public class ConditionContext
    {
    }
}
