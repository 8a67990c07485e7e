/*
 * Loads and saves a key and initialization vector pair in one of two stores, chosen by the
 * UseEncryptionKeysFileStorage setting: the "encryptionKeys" string property of the database
 * properties, or raw bytes in a stream from the stream factory. TryGetKeys reads the property
 * first and falls back to the stream. When the database store is selected, keys found in the
 * stream are copied into the property, so later reads find them there. Both stores use one layout,
 * key bytes followed by IV bytes, and the property stores that buffer after passing it through the
 * encoder.
 */
using System;
using System.IO;
using System.Reflection;
using Aldevel.Connectors.Utilities.Encryption;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

namespace Aldevel.Framework.Security
{
	/// <summary>
	/// Encapsulates logic concerning the retrieval and saving of Rijndael keys and initialization vectors.
	/// </summary>
	[Obsolete("Use \"DatabaseEncryptionKeysHandler\" and \"FileSystemEncryptionKeysHandler\" instead.", false)]
	public class EncryptionKeysHandler: IEncryptionKeysHandler
	{
		/// <summary>
		/// Shared by all instances; it only records failed stream reads, at debug level.
		/// </summary>
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		
		private readonly IAldevelSettings m_AldevelSettings;
		private readonly IDatabaseProperties m_DatabaseProperties;
		private readonly IEncryptedValueEncoder<string> m_EncryptedValueEncoder;
		private readonly IStreamFactory m_StreamFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="EncryptionKeysHandler"/> class with a custom
		/// instance of <see cref="IStreamFactory"/> interface.
		/// </summary>
		/// <param name="p_StreamFactory">Instance of <see cref="IStreamFactory"/> interface that will be used to retrieve the value of the Encryption Keys</param>
		public EncryptionKeysHandler(IStreamFactory p_StreamFactory) : this(p_StreamFactory, new AldevelSettings(new SettingsWrapper()), new EncryptedConfigurationValueEncoder(), new SitecoreFactoryWrapper().GetDatabase("core").Properties) { }

		internal EncryptionKeysHandler(IStreamFactory p_StreamFactory, IAldevelSettings p_AldevelSettings, IEncryptedValueEncoder<string> p_EncryptedValueEncoder, IDatabaseProperties p_DatabaseProperties)
		{
			Precondition.NotNull(p_StreamFactory, () => p_StreamFactory);
			Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
			Precondition.NotNull(p_EncryptedValueEncoder, () => p_EncryptedValueEncoder);
			Precondition.NotNull(p_DatabaseProperties, () => p_DatabaseProperties);

			m_StreamFactory = p_StreamFactory;
			m_AldevelSettings = p_AldevelSettings;
			m_EncryptedValueEncoder = p_EncryptedValueEncoder;
			m_DatabaseProperties = p_DatabaseProperties;
		}

		/// <summary>
		/// Returns null when neither store yields keys. With file storage on, the property lookup
		/// returns null without touching the database, so the stream is the only source. With it
		/// off and the property empty, the stream is read and its keys are written into the
		/// property.
		/// </summary>
		public IEncryptionKeys TryGetKeys()
		{
			return GetEncryptionKeysFromDatabaseProperties() ?? GetEncryptionKeysFromFileAndCopyToDatabaseProperties();
		}

		public void SetKeys(IEncryptionKeys p_Keys)
		{
			Precondition.NotNull(p_Keys, () => p_Keys);

			// Only the selected store is written; the other store is not updated.
			if (!m_AldevelSettings.UseEncryptionKeysFileStorage)
			{
				SetEncryptionKeysToDatabaseProperties(p_Keys);
			}
			else
			{
				SetEncryptionKeysToFile(p_Keys);
			}
		}

		private IEncryptionKeys GetEncryptionKeysFromDatabaseProperties()
		{
			IEncryptionKeys encryptionKeys = null;
			if (!m_AldevelSettings.UseEncryptionKeysFileStorage)
			{
				// A missing property falls back to null, and null or empty both count as no stored
				// keys.
				String encryptionKeysValue = m_DatabaseProperties.GetStringValue("encryptionKeys", null);
				if (!String.IsNullOrEmpty(encryptionKeysValue))
				{
					encryptionKeys = GetEncryptionKeysFromString(encryptionKeysValue);
				}
			}
			return encryptionKeys;
		}

		private IEncryptionKeys GetEncryptionKeysFromFile()
		{
			var key = new byte[RijndaelEncryptionKeys.RIJNDAEL_KEY_LENGTH];
			var initialisationVector = new byte[RijndaelEncryptionKeys.RIJNDAEL_IV_LENGTH];
			IEncryptionKeys encryptionKeys = null;

			try
			{
				// Any exception from opening or reading the stream is caught below and logged, and
				// the method then returns null.
				using (Stream keyStream = m_StreamFactory.GetReadStream())
				{
					// An empty or short read nulls the buffer, so a truncated file gives no keys.
					if (keyStream.Read(key, 0, key.Length) < key.Length)
					{
						key = null;
					}

					// This read continues where the key read stopped, so the IV must sit directly
					// after the key bytes.
					if (keyStream.Read(initialisationVector, 0, initialisationVector.Length) < initialisationVector.Length)
					{
						initialisationVector = null;
					}
				}

				encryptionKeys = new RijndaelEncryptionKeys(key, initialisationVector);
			}
			catch (Exception e)
			{
				s_Logger.Debug("Unable to load Encryption Keys from file.", e);
			}

			return encryptionKeys;
		}

		private IEncryptionKeys GetEncryptionKeysFromFileAndCopyToDatabaseProperties()
		{
			IEncryptionKeys encryptionKeys = GetEncryptionKeysFromFile();

			// Copying happens only when the database store is selected and the stream actually
			// produced keys.
			if (encryptionKeys != null && !m_AldevelSettings.UseEncryptionKeysFileStorage)
			{
				SetEncryptionKeysToDatabaseProperties(encryptionKeys);
			}

			return encryptionKeys;
		}

		private void SetEncryptionKeysToDatabaseProperties(IEncryptionKeys p_Keys)
		{
			string encodedEncryptionKeysValue = GetEncryptionKeysToString(p_Keys);
			m_DatabaseProperties.SetStringValue("encryptionKeys", encodedEncryptionKeysValue);
		}

		private void SetEncryptionKeysToFile(IEncryptionKeys p_Keys)
		{
			// Key then IV, in the same order GetEncryptionKeysFromFile reads them back.
			using (Stream keyStream = m_StreamFactory.GetWriteStream())
			{
				keyStream.Write(p_Keys.Key, 0, p_Keys.Key.Length);
				keyStream.Write(p_Keys.InitialisationVector, 0, p_Keys.InitialisationVector.Length);
			}
		}

		private IEncryptionKeys GetEncryptionKeysFromString(string p_EncryptionKeys)
		{
			// The decoded bytes are split by position, the reverse of GetEncryptionKeysToString.
			// With key length K and IV length V, bytes 0 to K-1 become the key and bytes K to
			// K+V-1 become the IV. Any bytes after those are ignored.
			var decodedEncryptionKeysValue = m_EncryptedValueEncoder.Decode(p_EncryptionKeys);
			var key = new byte[RijndaelEncryptionKeys.RIJNDAEL_KEY_LENGTH];
			var initialisationVector = new byte[RijndaelEncryptionKeys.RIJNDAEL_IV_LENGTH];
			Buffer.BlockCopy(decodedEncryptionKeysValue, 0, key, 0, key.Length);
			Buffer.BlockCopy(decodedEncryptionKeysValue, key.Length, initialisationVector, 0 , initialisationVector.Length);
			return new RijndaelEncryptionKeys(key, initialisationVector);
		}

		private string GetEncryptionKeysToString(IEncryptionKeys p_Keys)
		{
			// The buffer has a fixed size of 48 bytes. The key is copied in at offset 0 and the IV
			// directly after it, and any bytes past the two stay zero.
			var decodedEncryptionKeysValue = new byte[48];
			Buffer.BlockCopy(p_Keys.Key, 0, decodedEncryptionKeysValue, 0, p_Keys.Key.Length);
			Buffer.BlockCopy(p_Keys.InitialisationVector, 0, decodedEncryptionKeysValue, p_Keys.Key.Length, p_Keys.InitialisationVector.Length);

			return m_EncryptedValueEncoder.Encode(decodedEncryptionKeysValue);
		}
	}
}
