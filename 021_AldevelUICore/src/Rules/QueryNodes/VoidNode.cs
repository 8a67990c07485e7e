/*
 * Stateless node of type "void"; the optimizer removes it from its parent nodes and returns null
 * for a tree that is entirely void.
 */
namespace Aldevel.UI.Core.Rules.QueryNodes {
    public class VoidNode : IQueryNode {
        #region Properties

        public string Type {
            get {
                return "void";
            }
        }

        #endregion Properties

        #region Constructors

        public VoidNode() {
        }

        #endregion Constructors
    }
}
