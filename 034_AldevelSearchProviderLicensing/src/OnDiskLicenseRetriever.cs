/*
 * Reads the cached license from disk. The license file is located and deserialized from XML inside
 * the file locker to get the encrypted code, and the code parser then decrypts it. A missing file
 * raises LicenseNotFoundException and a bad code raises InvalidLicenseCodeException. GetLicense
 * catches both, and any other failure, logs a warning and returns null, so callers must treat null
 * as meaning no usable license. The parameterless constructor supplies the XML serializer, a new
 * locker and parser, and the standard license path.
 */
using System;
using System.IO;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.Licensing.Cloud;
using Aldevel.SearchProvider.Licensing.Exceptions;

namespace Aldevel.SearchProvider.Licensing
{
    internal sealed class OnDiskLicenseRetriever: ILicenseRetriever
    {
        private readonly ISerializer m_Serializer;
        private readonly ILicenseFileLocker m_LicenseFileLocker;
        private readonly ILicenseCodeParser m_LicenseCodeParser;
        private readonly string m_LicensePath;

        public OnDiskLicenseRetriever( )
            :this( new XMLSerializer(), new LicenseFileLocker(), new LicenseCodeParser(), Utilities.LicenseConstants.GetLicenseFilePath() )
        {            
        }

        public OnDiskLicenseRetriever( ISerializer p_Serializer, ILicenseFileLocker p_LicenseFileLocker, ILicenseCodeParser p_LicenseCodeParser, string p_LicensePath )
        {
            Precondition.NotNull( p_Serializer, ( ) => p_Serializer );
            Precondition.NotNull( p_LicenseFileLocker, ( ) => p_LicenseFileLocker );
            Precondition.NotNull( p_LicenseCodeParser, ( ) => p_LicenseCodeParser );
            Precondition.NotEmpty( p_LicensePath, ( ) => p_LicensePath );

            m_Serializer = p_Serializer;
            m_LicenseFileLocker = p_LicenseFileLocker;
            m_LicenseCodeParser = p_LicenseCodeParser;
            m_LicensePath = p_LicensePath;
        }

        /// <summary>
        /// Returns and parses the cached license on the machine.
        /// </summary>
        /// <param name="p_ForceRetrieve">This parameter is ignored since no internet connection is required.</param>
        public License GetLicense( bool p_ForceRetrieve)
        {
            // Stays null when any step fails, and null is then what is returned.
            License licenseData = null;

            try
            {
                var licenseCode = GetLicenseCode( );
                licenseData = m_LicenseCodeParser.DecryptLicense( licenseCode );
            }
            catch(Exception ex)
            {
                s_Logger.Warn( "An error occurred while retrieving license from disk.", ex);
            }

            return licenseData;
        }

        private string GetLicenseCode( )
        {
            s_Logger.TraceEntering( MethodBase.GetCurrentMethod( ).Name );

            var licenseFile = new FileInfo( m_LicensePath );

            // The existence check runs before the lock is taken, so a file removed in between
            // shows up instead as an open failure inside the action.
            if( !licenseFile.Exists )
            {
                var errorMessage = "The Aldevel license file does not exist. It should be located at " + m_LicensePath;
                s_Logger.Error( errorMessage );
                throw new LicenseNotFoundException( errorMessage );
            }

            // Assigned by the lambda; if the action did not run, reading LicenseCode at the end
            // would throw on null.
            Utilities.LicenseXmlObject xmlLicense = null;

            m_LicenseFileLocker.ExecuteAction(
                                              ( ) =>
                                              {
                                                  try
                                                  {
                                                      using( var reader = licenseFile.OpenText( ) )
                                                      {
                                                          xmlLicense = m_Serializer.DeserializeObjectFromStream<Utilities.LicenseXmlObject>( reader.BaseStream );
                                                      }
                                                  }
                                                  catch( Exception ex )
                                                  {
                                                      s_Logger.Error( "An error occurred while trying to load the license.", ex );
                                                      // Rethrows after logging so the failure reaches
                                                      // GetLicense, which turns it into a null result.
                                                      throw;
                                                  }
                                              } );

            s_Logger.TraceExiting( MethodBase.GetCurrentMethod( ).Name );

            // A file without a licenseCode element yields null here, which is then passed on to
            // DecryptLicense.
            return xmlLicense.LicenseCode;
        }

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodBase.GetCurrentMethod( ).DeclaringType );
    }
}
