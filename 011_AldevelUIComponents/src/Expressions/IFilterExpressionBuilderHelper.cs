/*
 * Contract for building query nodes: one excludes listed values of a named field, the other joins
 * several nodes into one.
 */
using Aldevel.Framework.Fields;
using Aldevel.UI.Core.Rules.QueryNodes;
using System.Collections.Generic;

namespace Aldevel.UI.Components.Expressions
{
  public interface IFilterExpressionBuilderHelper
  {
    #region Methods

    IQueryNode ExcludeFieldValues(string p_FieldName, IEnumerable<string> p_Values);
    IQueryNode JoinNodes(IEnumerable<IQueryNode> p_Nodes);

    #endregion Methods
  }
}
