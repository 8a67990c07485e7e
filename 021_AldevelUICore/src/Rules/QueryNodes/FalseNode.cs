/*
 * Stateless constant node whose type is always "false"; during optimization and-nodes collapse to
 * it and or-nodes drop it.
 */
namespace Aldevel.UI.Core.Rules.QueryNodes {
    public class FalseNode : IQueryNode {
        #region Properties

        public string Type {
            get {
                return "false";
            }
        }

        #endregion Properties

        #region Constructors

        public FalseNode() {
        }

        #endregion Constructors
    }
}
