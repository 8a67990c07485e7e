/*
 * Writes the application's connection strings to a file for the diagnostic package with
 * credentials taken out. Build reads each connection string from the configuration manager and
 * passes it through SqlConnectionStringBuilder to drop the User ID and Password entries. It
 * gathers the name and cleaned-value pairs into a ConnectionStringCollection, serializes that, and
 * writes the text to the requested path through the file info factory. A string that
 * SqlConnectionStringBuilder cannot parse keeps its name but gets an empty value.
 */
using System;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Files;
using Aldevel.Framework.Utils;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
    public class ConnectionStringsFileBuilder : IDiagnosticPackageFileBuilder
    {
        private const string USER_ID_KEY = "User ID";
        private const string PASSWORD_KEY = "Password";

        private readonly IFileInfoFactory m_FileInfoFactory;
        private readonly IConfigurationManager m_ConfigurationManager;
        private readonly ISerializer m_XmlSerializer;

        public ConnectionStringsFileBuilder() :
            this(new FileInfoFactory(), new ConfigurationManagerWrapper(), new XMLSerializer())
        {
            
        }

        internal ConnectionStringsFileBuilder(IFileInfoFactory p_FileInfoFactory, IConfigurationManager p_ConfigurationManager, ISerializer p_XmlSerializer)
        {
            Precondition.NotNull(p_FileInfoFactory, () => p_FileInfoFactory);
            Precondition.NotNull(p_ConfigurationManager, () => p_ConfigurationManager);
            Precondition.NotNull(p_XmlSerializer, () => p_XmlSerializer);

            m_FileInfoFactory = p_FileInfoFactory;
            m_ConfigurationManager = p_ConfigurationManager;
            m_XmlSerializer = p_XmlSerializer;
        }

        public IFileInfo Build(string p_BuiltFilePath)
        {
            // Get config from file
            // Remove credentials
            // Serialize in a readable/debuggable format
            Precondition.NotEmpty(p_BuiltFilePath, () => p_BuiltFilePath);

            ConnectionStringCollection connectionStrings = GetConnectionStringsWithoutCredentials(); 

            string connectionStringsAsJson = m_XmlSerializer.SerializeToString(connectionStrings);

            return CreateConnectionStringsFile(p_BuiltFilePath, connectionStringsAsJson);
        }

        private ConnectionStringCollection GetConnectionStringsWithoutCredentials()
        {
            var connectionStringSettings = m_ConfigurationManager.GetConnectionStringSettingsCollection();

            var connectionStrings = new List<ConnectionStringValues>();
            // No entry is skipped, since RemoveCredentialsIfPossible catches its own parse errors,
            // so the output has one element per configured connection string, in configuration
            // order.
            foreach(System.Configuration.ConnectionStringSettings connectionStringSetting in connectionStringSettings)
            {
                var connectionStringWithoutCredentials = RemoveCredentialsIfPossible(connectionStringSetting);
                connectionStrings.Add(connectionStringWithoutCredentials);
            }
            return new ConnectionStringCollection
            {
                ConnectionStrings = connectionStrings
            };
        }

        private ConnectionStringValues RemoveCredentialsIfPossible(System.Configuration.ConnectionStringSettings p_ConnectionStringSettings)
        {
            string connectionStringWithoutCredentials = "";
            try
            {
                // In case this is not a SQL server connection string
                connectionStringWithoutCredentials = TryRemoveCredentialsFrom(p_ConnectionStringSettings.ConnectionString);
            }
            catch(Exception)
            {
                // SqlConnectionStringBuilder threw, so the string is not in a form it parses and
                // its value is left empty, as any credentials in it cannot be removed.
                connectionStringWithoutCredentials = string.Empty;
            }
               
            return new ConnectionStringValues
            {
                Name = p_ConnectionStringSettings.Name,
                ConnectionString = connectionStringWithoutCredentials
            };
        }

        private string TryRemoveCredentialsFrom(string p_ConnectionString)
        {
            // The builder maps keyword synonyms such as uid and pwd onto User ID and Password, so
            // removing these two keys covers them too. For example "Data Source=db1;User
            // ID=sa;Password=x;Initial Catalog=web" comes back as "Data Source=db1;Initial
            // Catalog=web". Remove returns false without error when a key is absent, as with
            // integrated security, while an unknown keyword makes the constructor throw
            // ArgumentException.
            var sqlConnection = new SqlConnectionStringBuilder(p_ConnectionString);
            sqlConnection.Remove(USER_ID_KEY);
            sqlConnection.Remove(PASSWORD_KEY);
            return sqlConnection.ConnectionString;
        }

        /// <summary>
        /// Writes the whole text through the factory's file info and returns that same object for
        /// the package builder to add to the zip.
        /// </summary>
        private IFileInfo CreateConnectionStringsFile(string p_BuiltFilePath, string p_ConnectionStringsAsJson)
        {
            var outputFile = m_FileInfoFactory.GetFileInfo(p_BuiltFilePath);
            outputFile.WriteAllText(p_ConnectionStringsAsJson);
            return outputFile;
        }
    }

    /// <summary>
    /// With System.Xml.Serialization these attributes give
    /// &lt;config&gt;&lt;connectionStrings&gt;&lt;add name="..." connectionString="..."
    /// /&gt;&lt;/connectionStrings&gt;&lt;/config&gt;, the same shape as a connectionStrings
    /// configuration section.
    /// </summary>
    [XmlRoot( "config")]
    public class ConnectionStringCollection
    {
        [XmlArray("connectionStrings")]
        [XmlArrayItem("add", typeof(ConnectionStringValues))]
        public List<ConnectionStringValues> ConnectionStrings { get; set; }
    }

    /// <summary>
    /// One add element per connection string, with both values written as attributes, so an
    /// unparsable string appears as connectionString="".
    /// </summary>
    public class ConnectionStringValues
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("connectionString")]
        public string ConnectionString { get; set; }
    }
}
