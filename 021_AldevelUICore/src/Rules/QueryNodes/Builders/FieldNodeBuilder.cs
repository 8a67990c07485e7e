/*
 * Creates field comparison nodes and infers the value type the node records from the runtime type
 * of the first value supplied; both entry points end in BuildWithValues.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Core.Rules.QueryNodes.Builders
{
    public class FieldNodeBuilder : IFieldNodeBuilder
    {
        #region IFieldNodeBuilder Members

        /// <summary>
        /// A single value must be non-null; it is wrapped in a one-element array.
        /// </summary>
        public IFieldNode Build(string p_FieldName, QueryNodeOperator p_Operator, object p_Value)
        {
            Precondition.NotEmpty(p_FieldName, () => p_FieldName);
            Precondition.NotNull(p_Value, () => p_Value);
            return BuildWithValues(p_FieldName, p_Operator, new[] {p_Value});
        }

        public IFieldNode BuildWithValues(string p_FieldName, QueryNodeOperator p_Operator,
            IEnumerable<object> p_Values)
        {
            Precondition.NotEmpty(p_FieldName, () => p_FieldName);
            Precondition.NotNull(p_Values, () => p_Values);
            // Only the first value decides the type, so [3, "x"] is marked Number.
            var valueType = GetValueType(p_Values);
            return new FieldNode(p_FieldName, p_Operator, valueType, p_Values);
        }

        #endregion IFieldNodeBuilder Members

        #region Methods

        /// <summary>
        /// Defaults to String. That default is also returned for an empty sequence, a null first
        /// value, or any type not tested below, such as string or char.
        /// </summary>
        private FieldValueType GetValueType(IEnumerable<object> p_Values)
        {
            var valueType = FieldValueType.String;
            var value = p_Values.FirstOrDefault();
            if (value != null)
            {
                if (IsNumericalValue(value))
                {
                    valueType = FieldValueType.Number;
                }
                else if (value is Boolean)
                {
                    valueType = FieldValueType.Boolean;
                }
                else if (value is DateTime)
                {
                    valueType = FieldValueType.Date;
                }
            }
            return valueType;
        }

        /// <summary>
        /// Byte, signed and unsigned 16-, 32- and 64-bit integers, Single, Double and Decimal all
        /// count as numbers.
        /// </summary>
        private bool IsNumericalValue(object p_Value)
        {
            return p_Value is Byte || IsIntegerValue(p_Value) || IsUnsignedIntegerValue(p_Value) ||
                   IsDecimalValue(p_Value);
        }

        private bool IsIntegerValue(object p_Value)
        {
            return p_Value is Int16 || p_Value is Int32 || p_Value is Int64;
        }

        private bool IsUnsignedIntegerValue(object p_Value)
        {
            return p_Value is UInt16 || p_Value is UInt32 || p_Value is UInt64;
        }

        private bool IsDecimalValue(object p_Value)
        {
            return p_Value is Single || p_Value is Double || p_Value is Decimal;
        }

        #endregion Methods
    }
}
