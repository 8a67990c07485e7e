using System;
using System.IO;
using System.Security.Cryptography;
using Aldevel.Connectors.Utilities.Encryption;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Exceptions;

namespace Aldevel.Framework.Security
{
	/// <summary>
	/// Contains methods to retrieve and save encryption keys for the Sitecore environment.
	/// </summary>
	[Obsolete("Use \"StrategicRijndaelKeysManager\" instead.", false)]
	public class SitecoreRijndaelKeysManager: IEncryptionKeysManager
	{
		private readonly IEncryptionKeysHandler m_EncryptionKeysHandler;

		/// <summary>
		/// Initializes a new instance of the <see cref="SitecoreRijndaelKeysManager"/> class with
		/// a custom instance of <see cref="IStreamFactory"/> interface.
		/// </summary>
		/// <param name="p_StreamFactory">Instance of <see cref="IStreamFactory"/> interface that will be used to retrieve the value of the encryption keys.</param>
		public SitecoreRijndaelKeysManager(IStreamFactory p_StreamFactory) : this(new EncryptionKeysHandler(p_StreamFactory))
		{ }

		internal SitecoreRijndaelKeysManager(IEncryptionKeysHandler p_EncryptionKeysHandler)
		{
			Precondition.NotNull(p_EncryptionKeysHandler, () => p_EncryptionKeysHandler);

			m_EncryptionKeysHandler = p_EncryptionKeysHandler;
		}

		/// <summary>
		/// When no keys exist, new ones are generated and saved if p_CreateNewKeysIfRequired is
		/// true; otherwise EncryptionKeysException is thrown. This method never returns null.
		/// </summary>
		public IEncryptionKeys ObtainKeys(bool p_CreateNewKeysIfRequired)
		{
			IEncryptionKeys encryptionKeys = m_EncryptionKeysHandler.TryGetKeys();
			if (encryptionKeys == null)
			{
				if (p_CreateNewKeysIfRequired)
				{
					// Rijndael.Create yields a random key and IV; by default these are 32 and 16
					// bytes, matching the 48-byte layout the handler stores.
					using (Rijndael cryptoProvider = Rijndael.Create())
					{
						encryptionKeys = new RijndaelEncryptionKeys(cryptoProvider.Key, cryptoProvider.IV);
						SaveKeys(encryptionKeys);
					}
				}
				else
				{
					throw new EncryptionKeysException("Unable to get encryption keys.");
				}
			}

			return encryptionKeys;
		}

		public void SaveKeys(IEncryptionKeys p_Keys)
		{
			Precondition.NotNull(p_Keys, () => p_Keys);
			
			m_EncryptionKeysHandler.SetKeys(p_Keys);
		}
	}
}
