/*
 * Reads and writes queue connection settings (password, URI, username) stored as sibling elements
 * under defaultIndexConfiguration in an XML configuration file. On update, the password goes
 * through the injected encrypter before it is written. On read, password and username are returned
 * trimmed, without passing through the encrypter.
 */
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Log;
using Aldevel.Framework.Security;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
	public class QueueConfigurationHandler : ConfigurationFileHandler<QueueConfigurationValues>
	{
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );

		// We need to store the corresponding XML element paths for the elements we want to patch in file
		private readonly XmlElementPath m_QueuePasswordElementPath;
		private readonly XmlElementPath m_QueueUriElementPath;
		private readonly XmlElementPath m_QueueUsernameElementPath;
		private readonly IConfigurationValueEncrypter m_ConfigurationValueEncrypter;

		#region Constructors

		/// <summary>
		/// Uses a new ConfigurationValueEncrypter and SitecoreFeaturesResolver; the other
		/// constructor lets callers supply both.
		/// </summary>
		public QueueConfigurationHandler( string p_ConfigurationFilePath )
			: this( p_ConfigurationFilePath, new ConfigurationValueEncrypter(), new SitecoreFeaturesResolver() )
		{
		}

		public QueueConfigurationHandler( string p_ConfigurationFilePath, IConfigurationValueEncrypter p_ConfigurationValueEncrypter, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver )
			: base( p_ConfigurationFilePath, p_SitecoreFeaturesResolver )
		{
			// Preconditions
			Precondition.NotNull( p_ConfigurationValueEncrypter, () => p_ConfigurationValueEncrypter );

			// Store the arguments
			m_ConfigurationValueEncrypter = p_ConfigurationValueEncrypter;

			// Build the needed XML element paths
			XmlElementPath _DefaultIndexConfigurationElementPath = new XmlElementPath( "configuration", "sitecore", "aldevel", "defaultIndexConfiguration" );
			// All three paths extend the same defaultIndexConfiguration path, so the settings are
			// siblings in the file.
			m_QueuePasswordElementPath = new XmlElementPath( _DefaultIndexConfigurationElementPath ) { "queuePassword" };
			m_QueueUriElementPath = new XmlElementPath( _DefaultIndexConfigurationElementPath ) { "queueUri" };
			m_QueueUsernameElementPath = new XmlElementPath( _DefaultIndexConfigurationElementPath ) { "queueUsername" };
		}

		#endregion

		protected override QueueConfigurationValues ReadFileContent( XmlDocument p_FileContent )
		{
			s_Logger.TraceEntering( "ReadFileContent" );

			// Initialize the object we will return
			var _queueConfigValues = new QueueConfigurationValues();

			// With no document, the caller gets a values object whose three properties are all
			// null.
			if( p_FileContent != null )
			{
				// Password and username pass through TrimValue, while the URI is kept exactly as
				// stored.
				_queueConfigValues.QueuePassword = p_FileContent.GetNodeInnerText( m_QueuePasswordElementPath ).TrimValue();
				_queueConfigValues.QueueUri = p_FileContent.GetNodeInnerText( m_QueueUriElementPath );
				_queueConfigValues.QueueUsername = p_FileContent.GetNodeInnerText( m_QueueUsernameElementPath ).TrimValue();
			}

			s_Logger.TraceExiting( "ReadFileContent" );

			// Return the object
			return _queueConfigValues;
		}

		/// <summary>
		/// Both arguments must be non-null. Precondition throws before any node is touched, so a
		/// failed check leaves the document unchanged.
		/// </summary>
		protected override void UpdateFileContent( XmlDocument p_FileContent, QueueConfigurationValues p_Values )
		{
			s_Logger.TraceEntering( "UpdateFileContent" );

			// Mandatory parameters checks. The assertions throw an exception if they are not met
			Precondition.NotNull( p_FileContent, () => p_FileContent );
			Precondition.NotNull( p_Values, () => p_Values );

			// Patch with all required updates
			p_FileContent.UpdateOrCreateNode( m_QueuePasswordElementPath, m_ConfigurationValueEncrypter.Encrypt( p_Values.QueuePassword ) );
			// Unlike the password written just above, the URI and username are stored unencrypted.
			p_FileContent.UpdateOrCreateNode( m_QueueUriElementPath, p_Values.QueueUri );
			p_FileContent.UpdateOrCreateNode( m_QueueUsernameElementPath, p_Values.QueueUsername );

			s_Logger.TraceExiting( "UpdateFileContent" );
		}
	}
}
