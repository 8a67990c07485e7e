using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Aldevel.Framework.Configuration
{
	/// <summary>
	/// Contains all the relevant information concerning the local Content Extraction Service Master.
	/// </summary>
	public class CesMasterInformation
	{
		#region Sub-folders Names

		/// <summary>
		/// The folder name for files related to X.509 TLS certificate management.
		/// </summary>
		public const string CERT_STORE_FOLDER_NAME = "CertStore";

		/// <summary>
		/// The folder name for Content Extraction Service (CES) configuration files.
		/// </summary>
		public const string CONFIG_FOLDER_NAME = "Config";

		/// <summary>
		/// The folder name for file format converters' configuration files and binaries.
		/// </summary>
		public const string CONVERTERS_FOLDER_NAME = "Converters";

		/// <summary>
		/// The folder name for custom and generic crawlers' configuration files and binaries.
		/// </summary>
		public const string CRAWLERS_FOLDER_NAME = "Crawlers";

		/// <summary>
		/// The folder name for IndexService search index files.
		/// </summary>
		public const string INDEX_FOLDER_NAME = "Index";

		/// <summary>
		/// The folder name for Content Extraction Service (CES) log files.
		/// </summary>
		public const string LOG_FOLDER_NAME = "Log";

		/// <summary>
		/// The folder name for the Push API real-time indexing queues.
		/// </summary>
		public const string REAL_TIME_INDEXING_FOLDER_NAME = "RealtimeIndexing";

		/// <summary>
		/// The folder name for management files related to the Push API real-time indexing queues.
		/// </summary>
		public const string REAL_TIME_INDEXING_TEMP_FOLDER_NAME = "RealtimeIndexingTemp";

		/// <summary>
		/// The folder name for the IndexService search index slices.
		/// </summary>
		public const string SLICES_FOLDER_NAME = "Slices";

		/// <summary>
		/// The folder name for the temporary files of the Content Extraction Service (CES).
		/// </summary>
		public const string TEMP_FOLDER_NAME = "Temp";
		
		#endregion
		
		private String m_CesConfigurationPath;

		/// <summary>
		/// Gets or sets the list of the different types of connections accepted by the local Content Extraction Service (CES).
		/// </summary>
		public List<CesAcceptedConnection> AcceptedConnections
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the absolute path to the Content Extraction Service (CES) configuration on the local machine.
		/// </summary>
		/// <value>
		/// By default, the value is "C:\CES7" which corresponds to the root folder on the drive where the Content Extraction Service (CES) was installed.
		/// </value>
		public String CesConfigurationPath
		{
			get
			{
				return m_CesConfigurationPath;
			}

			// Null or empty values are ignored, so the path keeps its last non-empty value,
			// initially "C:\CES7". This stops the derived folder paths from becoming bare folder
			// names.
			set
			{
				if (!String.IsNullOrEmpty(value))
				{
					m_CesConfigurationPath = value;
				}
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for files related to X.509 TLS certificate management.
		/// </summary>
		public string CertStoreFilesAbsolutePath
		{
			// Each folder path is computed on every read, so it follows later changes to
			// CesConfigurationPath. For example, "C:\CES7" gives "C:\CES7\CertStore".
			get
			{
				return GetConfigurationPath(CERT_STORE_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for Content Extraction Service (CES) configuration files.
		/// </summary>
		public String ConfigFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(CONFIG_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for file format converters' configuration files and binaries.
		/// </summary>
		public String ConvertersFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(CONVERTERS_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for custom and generic crawlers' configuration files and binaries.
		/// </summary>
		public String CrawlersFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(CRAWLERS_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets or sets the current Content Extraction Service's unique ID.
		/// </summary>
		public String Id
		{
			get;
			set;
		}

		/// <summary>
		/// Gets the absolute path to the folder for IndexService search index files.
		/// </summary>
		public String IndexFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(INDEX_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for the Content Extraction Service (CES) log files.
		/// </summary>
		public String LogFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(LOG_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for the Content Extraction Service (CES) Push API's real-time indexing queues.
		/// </summary>
		public String RealtimeIndexingFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(REAL_TIME_INDEXING_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for the Content Extraction Service (CES) Push API's real-time indexing queues' management files.
		/// </summary>
		public String RealtimeIndexingTempFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(REAL_TIME_INDEXING_TEMP_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for IndexService search index slices.
		/// </summary>
		public String SliceFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(SLICES_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Gets the absolute path to the folder for temporary files of the Content Extraction Service (CES).
		/// </summary>
		public String TempFilesAbsolutePath
		{
			get
			{
				return GetConfigurationPath(TEMP_FOLDER_NAME);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CesMasterInformation"/> class.
		/// </summary>
		public CesMasterInformation()
		{
			// The list starts empty and is never null after construction, but the public setter
			// can still replace it with null.
			this.AcceptedConnections = new List<CesAcceptedConnection>();
			this.CesConfigurationPath = @"C:\CES7";
		}

		/// <summary>
		/// Adds an accepted connection to the master's list of accepted connections.
		/// </summary>
		/// <param name="p_AcceptedConnection">The accepted connection to add.</param>
		public void AddAcceptedConnection(CesAcceptedConnection p_AcceptedConnection)
		{
			// Null connections are skipped silently.
			if (p_AcceptedConnection != null)
			{
				this.AcceptedConnections.Add(p_AcceptedConnection);
			}
		}

		/// <summary>
		/// Path.Combine returns p_ConfigurationElement unchanged if it is rooted; the folder-name
		/// constants used here are relative.
		/// </summary>
		private string GetConfigurationPath(string p_ConfigurationElement)
		{
			return System.IO.Path.Combine(CesConfigurationPath, p_ConfigurationElement);
		}
	}
}
