/*
 * Base for one-operand query nodes such as NotNode, storing the node type and its operand in the
 * AbstractCloudObject property store. The type is fixed by the constructor. Operand keeps a public
 * setter so the optimizer can swap in the operand's simplified form.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Serialization;

namespace Aldevel.UI.Core.Rules.QueryNodes
{
    public abstract class UnaryNode : AbstractCloudObject, IUnaryNode
    {
        #region Fields

        internal const string TYPE_FIELD = "type";

        internal const string OPERAND_FIELD = "operand";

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

        public IQueryNode Operand
        {
            get
            {
                return GetProperty<IQueryNode>(OPERAND_FIELD, null);
            }
            set
            {
                SetProperty(OPERAND_FIELD, value);
            }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Requires a non-empty type and a non-null operand.
        /// </summary>
        protected UnaryNode(string p_Type, IQueryNode p_Operand)
        {
            Precondition.NotEmpty(p_Type, () => p_Type);
            Precondition.NotNull(p_Operand, () => p_Operand);
            Type = p_Type;
            Operand = p_Operand;
        }

        #endregion Constructors
    }
}
