/*
 * Creates cloud fields handlers that combine three dependencies fixed when the factory is built
 * with a client and batch size supplied per call. The constructor requires all three dependencies
 * to be non-null, and each call returns a new handler instance.
 */
using Aldevel.AbstractLayer.FieldManagement;
using Aldevel.CloudPlatformClient.Conversion;
using Aldevel.CloudPlatformClientBase;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;

namespace Aldevel.CloudPlatformClient.FieldsManagement
{
    public class CloudPlatformFieldsHandlerFactory : ICloudPlatformFieldsHandlerFactory
    {
        private readonly IFieldsHandlerUtility m_FieldsHandlerUtility;
        private readonly ICloudFieldConfigConverter m_CloudFieldConfigConverter;
        private readonly IIndexDatabaseProperties m_IndexDatabaseProperties;

        public CloudPlatformFieldsHandlerFactory(IFieldsHandlerUtility p_FieldsHandlerUtility,
            ICloudFieldConfigConverter p_CloudFieldConfigConverter, IIndexDatabaseProperties p_IndexDatabaseProperties)
        {
            Precondition.NotNull(p_FieldsHandlerUtility, () => p_FieldsHandlerUtility);
            Precondition.NotNull(p_CloudFieldConfigConverter, () => p_CloudFieldConfigConverter);
            Precondition.NotNull(p_IndexDatabaseProperties, () => p_IndexDatabaseProperties);

            m_FieldsHandlerUtility = p_FieldsHandlerUtility;
            m_CloudFieldConfigConverter = p_CloudFieldConfigConverter;
            m_IndexDatabaseProperties = p_IndexDatabaseProperties;
        }

        /// <summary>
        /// Only the client is checked for null. The batch size is passed to the handler unchanged,
        /// without any range check here.
        /// </summary>
        public ICloudPlatformFieldsHandler CreateFieldsHandler(ICloudPlatformClient p_CloudPlatformClient, int p_FieldsBatchSize)
        {
            Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);

            return new CloudPlatformFieldsHandler(m_FieldsHandlerUtility, m_CloudFieldConfigConverter, m_IndexDatabaseProperties,
                p_CloudPlatformClient, p_FieldsBatchSize);
        }
    }
}
