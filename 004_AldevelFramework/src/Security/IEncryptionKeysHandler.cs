using System;
using System.Linq.Expressions;
using Aldevel.Connectors.Utilities.Encryption;

namespace Aldevel.Framework.Security
{
	/// <summary>
	/// Interface defining methods to handle the creation and sharing of Rijndael encryption keys.
	/// </summary>
	[Obsolete("Use \"Aldevel.Framework.Security.Encryption.IEncryptionKeysHandler\" instead.", false)]
	public interface IEncryptionKeysHandler
	{
		/// <summary>
		/// Attempts to retrieve existing key and initialization vector.
		/// </summary>
		IEncryptionKeys TryGetKeys();

		/// <summary>
		/// Sets the key and initialization vector on a given storage media.
		/// </summary>
		/// <param name="p_Keys">An instance M:IEncryptionKeys interface.</param>
		void SetKeys(IEncryptionKeys p_Keys);
	}
}
