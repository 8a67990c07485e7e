/*
 * Stateless constant node whose type is always "true"; BinaryNodeBuilder.Join returns it for an
 * empty list, and and-optimization drops it.
 */
namespace Aldevel.UI.Core.Rules.QueryNodes
{
    public class TrueNode : IQueryNode
    {
        #region Properties

        public string Type
        {
            get
            {
                return "true";
            }
        }

        #endregion Properties

        #region Constructors

        public TrueNode()
        {
        }

        #endregion Constructors
    }
}
