/*
 * Patches the search certificate path in an XML configuration file from an index path, through the
 * read and update hooks of ConfigurationFileHandler. Only the update hook touches the document.
 * Reading returns a new values object without looking at the file.
 */
using System.Reflection;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Xml;

namespace Aldevel.SearchProvider.Applications.Configuration
{
	public class IndexPathConfigurationHandler : ConfigurationFileHandler<IndexPathConfigurationValues>
	{
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger( MethodInfo.GetCurrentMethod().DeclaringType );

		// We need to store the corresponding XML element paths for the elements we want to patch in file
		private readonly XmlElementPath m_SearchCertificatePathElementPath;

		#region Constructors

		public IndexPathConfigurationHandler( string p_ConfigurationFilePath, ISitecoreFeaturesResolver p_SitecoreFeaturesResolver )
			: base( p_ConfigurationFilePath, p_SitecoreFeaturesResolver )
		{
			XmlElementPath _DefaultIndexConfigurationElementPath = new XmlElementPath( "configuration", "sitecore", "aldevel", "defaultIndexConfiguration" );
			// The element sits under configuration/sitecore/aldevel/defaultIndexConfiguration. The
			// parent path stays local because only the leaf is patched.
			m_SearchCertificatePathElementPath = new XmlElementPath( _DefaultIndexConfigurationElementPath ) { "searchCertificatePath" };
		}

		#endregion

		protected override IndexPathConfigurationValues ReadFileContent( XmlDocument p_FileContent )
		{
			s_Logger.TraceEntering( "ReadFileContent" );

			var _IndexPathConfigValues = new IndexPathConfigurationValues();

			s_Logger.TraceExiting( "ReadFileContent" );
			return _IndexPathConfigValues;
		}

		protected override void UpdateFileContent( XmlDocument p_FileContent, IndexPathConfigurationValues p_Values )
		{
			s_Logger.TraceEntering( "UpdateFileContent" );

			// Mandatory parameters checks. The assertions throw an exception if they are not met
			Precondition.NotNull( p_FileContent, () => p_FileContent );
			Precondition.NotNull( p_Values, () => p_Values );

			// The normalized path gets the fixed relative part appended. For example, C:\Index
			// becomes C:\Index\Config\Certificates\cert-iis.p12, and C:\Index\ gives the same
			// result without a doubled separator.
			string _CesIndexPath = p_Values.CesIndexPath.EnsureTrailingBackSlash();

			p_FileContent.UpdateOrCreateNode( m_SearchCertificatePathElementPath, $@"{_CesIndexPath}Config\Certificates\cert-iis.p12" );

			s_Logger.TraceExiting( "UpdateFileContent" );
		}
	}
}
