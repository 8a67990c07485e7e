using System.Collections.Generic;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    /// <summary>
    /// Represents a class building <see cref="IFieldNode"/>
    /// </summary>
    public interface IFieldNodeBuilder
    {
        /// <summary>
        /// Builds a field node
        /// </summary>
        /// <param name="p_FieldName">The field name</param>
        /// <param name="p_Operator">The operator</param>
        /// <param name="p_Value">The value</param>
        /// <returns>The built field node</returns>
        IFieldNode Build(string p_FieldName, QueryNodeOperator p_Operator, object p_Value);

        /// <summary>
        /// Builds a field node with several values
        /// </summary>
        /// <param name="p_FieldName">The field name</param>
        /// <param name="p_Operator">The operator</param>
        /// <param name="p_Values">The values</param>
        /// <returns>The built field node</returns>
        IFieldNode BuildWithValues(string p_FieldName, QueryNodeOperator p_Operator, IEnumerable<object> p_Values);
    }
}
