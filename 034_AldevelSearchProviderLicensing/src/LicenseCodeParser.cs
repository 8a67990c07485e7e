/*
 * Converts licenses between their in-memory form and text. To make a license code, a license is
 * serialized and then encrypted; to read one, the code is decrypted and then deserialized. Two
 * other methods deserialize JSON, either into a License by way of the CloudLicense shape or
 * straight into organization info. The serializer and encrypter are injected and default to JSON
 * and the configuration-value encrypter, so EncryptLicense and DecryptLicense round-trip only when
 * both sides use the same pair.
 */
using System;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.SearchProvider.Licensing.Exceptions;
using Aldevel.CloudPlatformClientBase.CloudObjects;

namespace Aldevel.SearchProvider.Licensing
{
    internal sealed class LicenseCodeParser: ILicenseCodeParser
    {
        private readonly ISerializer m_Serializer;
        private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;

        public LicenseCodeParser(): this( new JsonSerializer( ), new ConfigurationValueEncrypter( ) )
        {
        }

        public LicenseCodeParser( ISerializer p_Serializer, IConfigurationValueEncrypter p_ConfigurationValueEncrypter )
        {
            Precondition.NotNull( p_Serializer, ( ) => p_Serializer );
            Precondition.NotNull( p_ConfigurationValueEncrypter, ( ) => p_ConfigurationValueEncrypter );

            m_Serializer = p_Serializer;
            m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;
        }

        public License ParseLicenseJson( string p_JsonLicense )
        {
            s_Logger.TraceEntering( MethodBase.GetCurrentMethod( ).Name );

            Precondition.NotEmpty( p_JsonLicense, ( ) => p_JsonLicense );

            var jsonLicense = m_Serializer.DeserializeObjectFromString<CloudLicense>( p_JsonLicense );

            s_Logger.TraceExiting( MethodBase.GetCurrentMethod( ).Name );

            // The JSON uses the cloud license shape, so it is deserialized as CloudLicense and
            // then converted to the local License type rather than deserialized into License
            // directly.
            return jsonLicense.ToAldevelForSitecoreLicense( );
        }

        public OrganizationInfo ParseOrganizationJson( string p_JsonLicense )
        {
            s_Logger.TraceEntering( MethodBase.GetCurrentMethod( ).Name );

            Precondition.NotEmpty( p_JsonLicense, ( ) => p_JsonLicense );

            var jsonOrganization = m_Serializer.DeserializeObjectFromString<OrganizationInfo>( p_JsonLicense );

            s_Logger.TraceExiting( MethodBase.GetCurrentMethod( ).Name );

            return jsonOrganization;
        }

        public License DecryptLicense( string p_LicenseCode )
        {
            s_Logger.TraceEntering( MethodBase.GetCurrentMethod( ).Name );

            Precondition.NotEmpty( p_LicenseCode, ( ) => p_LicenseCode );

            License decryptedLicense;

            // Any decryption or deserialization failure is logged with its cause and replaced by
            // InvalidLicenseCodeException. The original exception is not attached, so callers get
            // only the generic message.
            try
            {
                var decyptedLicenseJson = m_ConfigurationValueEncrypter.Decrypt( p_LicenseCode );

                decryptedLicense = m_Serializer.DeserializeObjectFromString<License>( decyptedLicenseJson );
            }
            catch( Exception ex )
            {
                s_Logger.Error( "An error occurred when trying to validate the license code.", ex );
                throw new InvalidLicenseCodeException( "The Aldevel license code is currently invalid." );
            }

            // The exit trace is written only on success, because the catch block always throws.
            s_Logger.TraceExiting( MethodBase.GetCurrentMethod( ).Name );

            return decryptedLicense;
        }

        public string EncryptLicense( License p_License )
        {
            s_Logger.TraceEntering( MethodBase.GetCurrentMethod( ).Name );

            Precondition.NotNull( p_License, ( ) => p_License );

            // Serialization comes before encryption, the reverse of DecryptLicense, so a code
            // produced here decrypts and deserializes back into a License.
            var serializedLicense = m_Serializer.SerializeToString( p_License );
            var encryptedLicense  = m_ConfigurationValueEncrypter.Encrypt( serializedLicense );

            s_Logger.TraceExiting( MethodBase.GetCurrentMethod( ).Name );

            return encryptedLicense;
        }

        /// <summary>
        /// Static logger named after the declaring type and shared by all instances.
        /// </summary>
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod( ).DeclaringType );
    }
}
