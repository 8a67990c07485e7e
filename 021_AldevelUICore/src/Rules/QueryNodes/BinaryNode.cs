/*
 * Base for two-operand query nodes, keeping the node type and both operands in the
 * AbstractCloudObject property store under the keys below instead of in fields. The type is set
 * once by a subclass constructor such as AndNode or OrNode. The operands stay publicly settable so
 * the optimizer can replace them with their simplified subtrees.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.UI.Core.Rules.QueryNodes
{
    public abstract class BinaryNode : AbstractCloudObject, IBinaryNode
    {
        #region Fields

        /// <summary>
        /// Keys into the property store; renaming one changes where each value is stored and read.
        /// </summary>
        internal const string TYPE_FIELD = "type";

        internal const string LEFT_OPERAND_FIELD = "left";

        internal const string RIGHT_OPERAND_FIELD = "right";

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

        public IQueryNode LeftOperand
        {
            get
            {
                return GetProperty<IQueryNode>(LEFT_OPERAND_FIELD, null);
            }
            set
            {
                SetProperty(LEFT_OPERAND_FIELD, value);
            }
        }

        public IQueryNode RightOperand
        {
            get
            {
                return GetProperty<IQueryNode>(RIGHT_OPERAND_FIELD, null);
            }
            set
            {
                SetProperty(RIGHT_OPERAND_FIELD, value);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Rejects an empty type and null operands, so a new node starts with all three values set.
        /// </summary>
        protected BinaryNode(string p_Type, IQueryNode p_LeftOperand, IQueryNode p_RightOperand)
        {
            Precondition.NotEmpty(p_Type, () => p_Type);
            Precondition.NotNull(p_LeftOperand, () => p_LeftOperand);
            Precondition.NotNull(p_RightOperand, () => p_RightOperand);
            Type = p_Type;
            LeftOperand = p_LeftOperand;
            RightOperand = p_RightOperand;
        }

        #endregion Constructors
    }
}
