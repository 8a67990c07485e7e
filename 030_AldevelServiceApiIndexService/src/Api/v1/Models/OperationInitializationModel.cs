namespace Aldevel.Service.Api.IndexService.Api.v1.Models
{
    /// <summary>
    /// Immutable result: Success can only be set through the constructor.
    /// </summary>
    public class OperationInitializationModel
    {
        /// <summary>
        /// This value is set to true if operation is initialized successfully or false in otherwise.
        /// </summary>
        public readonly bool Success ;

        public OperationInitializationModel (bool p_Success)
        {
            Success = p_Success;
        }
    }
}
