namespace Aldevel.AbstractLayer.Communication.CES
{
    using Aldevel.AbstractLayer.Communication.Index;

    /// <summary>
    /// Define an interface allowing to communicate with the CES
    /// </summary>
    public interface ICESCommunication : IIndexCommunication
    {
        /// <summary>
        /// CES-specific setup steps added on top of IIndexCommunication. CESCommunication only
        /// throws for them.
        /// </summary>
        void InitializeAdminModule();
        void InitializeCes();
        void InitializeSearchApi();
    }
}
