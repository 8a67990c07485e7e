namespace Aldevel.UI.Core.Rules.Conditions
{
    using Aldevel.Framework.Exceptions;

    /// <summary>
    /// Represents an exception thrown as a result of an invalid condition operator.
    /// </summary>
    public class InvalidConditionOperatorException : AldevelSearchProviderException
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidConditionOperatorException"/> class.
        /// </summary>
        /// <param name="p_OperatorId">
        /// The operator ID.
        /// </param>
        public InvalidConditionOperatorException(string p_OperatorId)
            : base(string.Format("Unknown condition operator \"{0}\".", p_OperatorId))
        {
        }
    }
}
