using System;
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Log;
using Aldevel.Framework.Xml;
using Aldevel.Framework;

namespace Aldevel.SearchProvider.Applications.Configuration
{
	/// <summary>
	/// Maps the restEndpointConfiguration block of a Sitecore config file to
	/// RestEndpointConfigurationValues and back.
	/// </summary>
	public class RestEndpointConfigurationHandler : ConfigurationFileHandler<RestEndpointConfigurationValues>
	{
		#region Constructors

		public RestEndpointConfigurationHandler( string p_ConfigurationFilePath, IAldevelSettings p_AldevelSettings, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver )
			: base( p_ConfigurationFilePath, p_SitecoreFeaturesResolver )
		{
			// Preconditions
			Precondition.NotNull( p_AldevelSettings, () => p_AldevelSettings );

			// Store the arguments
			m_AldevelSettings = p_AldevelSettings;

			// Build the needed XML element paths
			m_RestEndpointConfigurationElementPath = new XmlElementPath( "configuration", "sitecore", "aldevel", "restEndpointConfiguration" );
			// Each child path copies the parent path first, so every element below lives under the
			// same restEndpointConfiguration node.
			m_RestSearchApiUriElementPath = new XmlElementPath( m_RestEndpointConfigurationElementPath ) { "searchApiUri" };
			m_RestApiKeyElementPath = new XmlElementPath( m_RestEndpointConfigurationElementPath ) { "apiKey" };
			m_RestOrganizationIdElementPath = new XmlElementPath( m_RestEndpointConfigurationElementPath ) { "organizationId" };
			m_RestApplicationSecretElementPath = new XmlElementPath( m_RestEndpointConfigurationElementPath ) { "applicationSecret" };
			m_RestAnalyticsUriElementPath = new XmlElementPath( m_RestEndpointConfigurationElementPath ) { "analyticsUri" };
		}

		#endregion

		protected override RestEndpointConfigurationValues ReadFileContent( XmlDocument p_FileContent )
		{
			s_Logger.TraceEntering( "ReadFileContent" );

			// Initialize the object we will return
			var _restEndpointConfigurationValues = new RestEndpointConfigurationValues();

			// A null document yields an empty values object rather than an exception.
			if( p_FileContent != null )
			{
				// Sets attributes
				_restEndpointConfigurationValues.SearchApiUri = p_FileContent.GetNodeInnerText( m_RestSearchApiUriElementPath );
				// Only the search API URI and the application secret are read back; the API key,
				// organization id and analytics URI are not part of the returned values.
				_restEndpointConfigurationValues.ApplicationSecret = p_FileContent.GetNodeInnerText( m_RestApplicationSecretElementPath );
			}

			s_Logger.TraceExiting( "ReadFileContent" );

			// Return the object
			return _restEndpointConfigurationValues;
		}

		protected override void UpdateFileContent( XmlDocument p_FileContent, RestEndpointConfigurationValues p_Values )
		{
			s_Logger.TraceEntering( "UpdateFileContent" );

			// Mandatory parameters checks. The assertions throw an exception if they are not met
			Precondition.NotNull( p_FileContent, () => p_FileContent );
			Precondition.NotNull( p_Values, () => p_Values );

			// Patch the node that will hold our config
			p_FileContent.UpdateOrCreateNode( m_RestEndpointConfigurationElementPath, "" );

			// Patch with all required updates
			p_FileContent.UpdateOrCreateNode( m_RestSearchApiUriElementPath, p_Values.SearchApiUri );
			// The API key and organization id are written empty on purpose; their values come
			// through the "ref" attribute set below.
			p_FileContent.UpdateOrCreateNode( m_RestApiKeyElementPath, "" );
			p_FileContent.UpdateOrCreateNode( m_RestOrganizationIdElementPath, "" );
			p_FileContent.UpdateOrCreateNode( m_RestApplicationSecretElementPath, p_Values.ApplicationSecret );
			// The analytics URI always comes from the Aldevel settings, never from the caller's
			// values.
			p_FileContent.UpdateOrCreateNode( m_RestAnalyticsUriElementPath, m_AldevelSettings.CloudUsageAnalyticsEndpointUri );

			// Set reference values for the attributes
			SetNodeReferenceAttribute( p_FileContent.FindNode( m_RestApiKeyElementPath ), @"aldevel/cloudPlatformConfiguration/searchApiKey" );
			// FindNode must run after UpdateOrCreateNode, because the node may not exist until it
			// has been created above.
			SetNodeReferenceAttribute( p_FileContent.FindNode( m_RestOrganizationIdElementPath ), @"aldevel/cloudPlatformConfiguration/organizationId" );

			s_Logger.TraceExiting( "UpdateFileContent" );
		}

		private void SetNodeReferenceAttribute( XmlNode p_XmlNode, string p_Value )
		{
			// An existing non-empty "ref" is kept, so a reference edited by hand survives a
			// rewrite.
			if( String.IsNullOrEmpty( p_XmlNode.GetAttributeValue( "ref" ) ) )
			{
				p_XmlNode.PatchAttribute( "ref", p_Value );
			}
		}

		#region Fields

		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );

		// We need to store the corresponding XML element paths for the elements we want to patch in file
		private readonly XmlElementPath m_RestEndpointConfigurationElementPath;
		private readonly XmlElementPath m_RestSearchApiUriElementPath;
		private readonly XmlElementPath m_RestApiKeyElementPath;
		private readonly XmlElementPath m_RestOrganizationIdElementPath;
		private readonly XmlElementPath m_RestApplicationSecretElementPath;
		private readonly XmlElementPath m_RestAnalyticsUriElementPath;
		private readonly IAldevelSettings m_AldevelSettings;

		#endregion
	}
}
