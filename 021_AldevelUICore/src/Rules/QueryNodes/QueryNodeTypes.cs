namespace Aldevel.UI.Core.Rules.QueryNodes
{
    /// <summary>
    /// Represents the different accepted <see cref="IQueryNodeType" /> used by the
    /// <see cref="BaseQueryNodeFactory" /> in order to create <see cref="IQueryNode" />
    /// </summary>
    public static class QueryNodeTypes
    {
        /// <summary>
        /// These lowercase values are the type keys handed to the node factory; changing one
        /// changes the key for that node type.
        /// </summary>
        public const string AND = "and";
        public const string FALSE = "false";
        public const string FIELD = "field";
        public const string NOT = "not";
        public const string OR = "or";
        public const string TRUE = "true";
        public const string VOID = "void";
    }
}
