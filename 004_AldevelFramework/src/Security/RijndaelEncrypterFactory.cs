/*
 * Builds a RijndaelEncrypter whose keys come from a SitecoreRijndaelKeysManager with a stream on a
 * keys file. It creates the folder if needed and generates new keys when none can be found.
 */
using System;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Connectors.Utilities.Encryption;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Security
{
	/// <summary>
	/// Contains methods to create an instance of the <see cref="RijndaelEncrypter"/> class.
	/// </summary>
	[Obsolete("Use \"Aldevel.Framework.Security.Encryption.RijndaelEncryptionFactory\" instead.", false)]
	public class RijndaelEncrypterFactory : IRijndaelEncrypterFactory
	{
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public IEncrypter CreateEncrypter(string p_KeysFolderPath)
		{
			Precondition.NotEmpty(p_KeysFolderPath, () => p_KeysFolderPath);

			IEncryptionKeys encryptionKeys;
			// Uses the fixed file name RijndaelEncryptionKeys and discards the keys returned
			// through the out parameter.
			return CreateEncrypter(p_KeysFolderPath, "RijndaelEncryptionKeys", out encryptionKeys);
		}

		public IEncrypter CreateEncrypter(string p_KeysFolderPath, string p_KeysFileName, out IEncryptionKeys p_EncryptionKeys)
		{
			s_Logger.TraceEntering(nameof(CreateEncrypter));

			Precondition.NotEmpty(p_KeysFolderPath, () => p_KeysFolderPath);
			Precondition.NotEmpty(p_KeysFileName, () => p_KeysFileName);

			// GetDirectoryName takes the parent of the given path, so "C:\Keys\Store" yields
			// "C:\Keys" and "C:\Keys\" also yields "C:\Keys". A bare root gives null and is
			// rejected below.
			string folderPath = Path.GetDirectoryName(p_KeysFolderPath);
			if (String.IsNullOrEmpty(folderPath))
			{
				throw new ArgumentException("Unable to create encrypter with an empty working folder.");
			}
			if (!Directory.Exists(folderPath))
			{
				Directory.CreateDirectory(folderPath);
			}

			string KEYS_FILE = Path.Combine(folderPath, p_KeysFileName);
			s_Logger.Debug("Using keys file :" + KEYS_FILE);
			var rijndaelKeysManager = new SitecoreRijndaelKeysManager(new FileStreamFactory(KEYS_FILE));

			RijndaelEncrypter rijndaelEncrypter;
			try
			{
				rijndaelEncrypter = new RijndaelEncrypter(rijndaelKeysManager);
			}
			catch (EncryptionKeysException)
			{
				s_Logger.Debug("Outputting keys to file :" + KEYS_FILE);
				// ObtainKeys(true) generates a new key and vector with Rijndael.Create and saves
				// them through the handler before the constructor is retried. The handler writes
				// them to the database unless file storage is enabled.
				rijndaelKeysManager.ObtainKeys(true);
				rijndaelEncrypter = new RijndaelEncrypter(rijndaelKeysManager);
			}
			// Reads the keys back for the caller. This throws EncryptionKeysException if they
			// still cannot be found.
			p_EncryptionKeys = rijndaelKeysManager.ObtainKeys(false);

			s_Logger.TraceExiting(nameof(CreateEncrypter));
			return rijndaelEncrypter;
		}
	}
}
