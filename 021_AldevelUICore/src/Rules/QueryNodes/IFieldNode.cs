using System.Collections.Generic;

namespace Aldevel.UI.Core.Rules.QueryNodes
{
    /// <summary>
    /// Query node that represents a field and its corresponding value.
    /// </summary>
    public interface IFieldNode : IQueryNode
    {
        /// <summary>
        /// Gets the name of the field.
        /// </summary>
        /// <value>The name of the field.</value>
        string FieldName { get; }

        /// <summary>
        /// Gets the operator.
        /// </summary>
        /// <value>The operator.</value>
        QueryNodeOperator Operator { get; }

        /// <summary>
        /// Gets the field values.
        /// </summary>
        /// <value>The field values.</value>
        IEnumerable<object> FieldValues { get; }

        /// <summary>
        /// Gets the type of the value.
        /// </summary>
        /// <value>The type of the value.</value>
        FieldValueType ValueType { get; }
    }

    /// <summary>
    /// Defines the different types of values supported in a field node.
    /// </summary>
    public enum FieldValueType
    {
        /// <summary>
        /// The boolean value.
        /// </summary>
        Boolean,

        /// <summary>
        /// The date value.
        /// </summary>
        Date,

        /// <summary>
        /// The number value.
        /// </summary>
        Number,

        /// <summary>
        /// The string value.
        /// </summary>
        String
    }
}
