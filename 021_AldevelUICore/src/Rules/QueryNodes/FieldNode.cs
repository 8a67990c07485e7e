/*
 * Leaf query node comparing a named field against one or more values with a QueryNodeOperator. Its
 * type is fixed to "field", and the field name, operator, value type and values all live in the
 * AbstractCloudObject property store under the keys below. Every setter is private, so the
 * constructor is the only place these values are assigned.
 */
using System.Collections.Generic;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.UI.Core.Rules.QueryNodes
{
    public class FieldNode : AbstractCloudObject, IFieldNode
    {
        #region Fields

        /// <summary>
        /// Store keys for the properties below; changing one changes where each value is kept and
        /// read.
        /// </summary>
        internal const string TYPE_FIELD = "type";

        internal const string FIELD_NAME_FIELD = "fieldName";

        internal const string OPERATOR_FIELD = "operator";

        internal const string FIELD_VALUES_FIELD = "fieldValues";

        internal const string FIELD_VALUE_TYPE_FIELD = "fieldValueType";

        #endregion Fields

        #region Properties

        public string Type
        {
            get
            {
                return GetProperty<string>(TYPE_FIELD, null);
            }
            private set
            {
                SetProperty(TYPE_FIELD, value);
            }
        }

        public string FieldName
        {
            get
            {
                return GetProperty<string>(FIELD_NAME_FIELD, null);
            }
            private set
            {
                SetProperty(FIELD_NAME_FIELD, value);
            }
        }

        public QueryNodeOperator Operator
        {
            get
            {
                // Reads back as Unknown if no operator is stored.
                return GetProperty<QueryNodeOperator>(OPERATOR_FIELD, QueryNodeOperator.Unknown);
            }
            private set
            {
                SetProperty(OPERATOR_FIELD, value);
            }
        }

        public IEnumerable<object> FieldValues
        {
            get
            {
                return GetProperty<IEnumerable<object>>(FIELD_VALUES_FIELD, null);
            }
            private set
            {
                SetProperty(FIELD_VALUES_FIELD, value);
            }
        }

        public FieldValueType ValueType
        {
            get
            {
                // Reads back as String when nothing is stored, matching FieldNodeBuilder's own
                // default.
                return GetProperty<FieldValueType>(FIELD_VALUE_TYPE_FIELD, FieldValueType.String);
            }
            private set
            {
                SetProperty(FIELD_VALUE_TYPE_FIELD, value);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Only the name and the value collection are checked. The constructor doesn't compare the
        /// value type against the values; FieldNodeBuilder is what infers it.
        /// </summary>
        public FieldNode(string p_FieldName, QueryNodeOperator p_Operator, FieldValueType p_ValueType,
            IEnumerable<object> p_Values)
        {
            Precondition.NotEmpty(p_FieldName, () => p_FieldName);
            Precondition.NotNull(p_Values, () => p_Values);
            Type = "field";
            FieldName = p_FieldName;
            Operator = p_Operator;
            ValueType = p_ValueType;
            FieldValues = p_Values;
        }

        #endregion Constructors
    }
}
