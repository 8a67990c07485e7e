/*
 * Writes a license to disk. The license is encrypted into a code, wrapped in an XML object and
 * serialized into the license file, replacing any existing file. The file work runs inside the
 * locker's ExecuteAction, and OnDiskLicenseRetriever reads the same file through a locker of the
 * same interface. The parameterless constructor creates its own XML serializer, parser and locker
 * and uses the standard license path.
 */
using System.IO;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Utilities;

namespace Aldevel.SearchProvider.Licensing
{
    internal sealed class LicenseFileCreator: ILicenseFileCreator
    {
        private readonly ILicenseCodeParser m_LicenseCodeParser;
        private readonly ILicenseFileLocker m_LicenseFileLocker;
        private readonly ISerializer m_Serializer;
        private readonly string m_LicenseFilePath;

        /// <summary>
        /// Creates its own collaborators and applies none of the precondition checks that the
        /// injecting constructor performs.
        /// </summary>
        public LicenseFileCreator()
        {
            m_Serializer       = new XMLSerializer( );
            m_LicenseCodeParser = new LicenseCodeParser( );
            m_LicenseFileLocker = new LicenseFileLocker( );
            m_LicenseFilePath = LicenseConstants.GetLicenseFilePath( );
        }

        public LicenseFileCreator( ISerializer p_Serializer, ILicenseCodeParser p_LicenseCodeParser, ILicenseFileLocker p_LicenseFileLocker, string p_LicenseFilePath )
        {
            Precondition.NotNull( p_Serializer, ( ) => p_Serializer );
            Precondition.NotEmpty( p_LicenseFilePath, ( ) => p_LicenseFilePath );
            Precondition.NotNull( p_LicenseCodeParser, ( ) => p_LicenseCodeParser );
            Precondition.NotNull( p_LicenseFileLocker, ( ) => p_LicenseFileLocker );

            m_LicenseCodeParser = p_LicenseCodeParser;
            m_LicenseFileLocker = p_LicenseFileLocker;
            m_Serializer       = p_Serializer;
            m_LicenseFilePath = p_LicenseFilePath;
        }

        public void UpdateLicenseFile( License p_License )
        {
            s_Logger.TraceEntering( MethodBase.GetCurrentMethod( ).Name );

            Precondition.NotNull( p_License, ( ) => p_License );

            // Encryption runs outside the locked action, so an encrypter failure throws before the
            // existing file is touched.
            var licenseCode      = m_LicenseCodeParser.EncryptLicense( p_License );
            var licenseXmlObject = new LicenseXmlObject { LicenseCode = licenseCode };

            m_LicenseFileLocker.ExecuteAction(
                                              ( ) =>
                                              {
                                                  var license = new FileInfo( m_LicenseFilePath );

                                                  // The old file is deleted first, so if Create fails
                                                  // afterwards the previous license is already gone.
                                                  if( license.Exists )
                                                  {
                                                      license.Delete( );
                                                  }

                                                  // Disposing the stream flushes and closes the file
                                                  // before the locked action returns.
                                                  using( var fileStream = license.Create( ) )
                                                  {
                                                      m_Serializer.SerializeToStream( fileStream, licenseXmlObject );
                                                  }
                                              } );

            s_Logger.TraceExiting( MethodBase.GetCurrentMethod( ).Name );
        }

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod( ).DeclaringType );
    }
}
