/*
 * Supplies Rijndael key and IV bytes through four caller-supplied delegates, so the caller decides
 * where they are stored. ObtainKeys reads both values through the getters. It then either wraps
 * them, generates and stores a fresh pair through the setters, or returns VoidEncryptionKeys.
 * SaveKeys pushes an existing key set back through the setters.
 */
using System;
using System.Linq;
using System.Security.Cryptography;

namespace Aldevel.Framework.Encryption
{
    public class DelegateRijndaelKeysManager : IEncryptionKeysManager
    {
        private readonly Func<byte[]> m_GetEncryptionKeyDelegate;
        private readonly Func<byte[]> m_GetInitialisationVectorDelegate;
        private readonly Action<byte[]> m_SetEncryptionKeyDelegate;
        private readonly Action<byte[]> m_SetInitialisationVectorDelegate;

        /// <summary>
        /// All four delegates are required, so ObtainKeys and SaveKeys can call them without
        /// checks.
        /// </summary>
        public DelegateRijndaelKeysManager(Func<byte[]> p_GetEncryptionKeyDelegate, Func<byte[]> p_GetInitialisationVectorDelegate, Action<byte[]> p_SetEncryptionKeyDelegate, Action<byte[]> p_SetInitialisationVectorDelegate)
        {
            if(p_GetEncryptionKeyDelegate == null)
                throw new ArgumentNullException("p_GetEncryptionKeyDelegate");
            if(p_GetInitialisationVectorDelegate == null)
                throw new ArgumentNullException("p_GetInitialisationVectorDelegate");
            if(p_SetEncryptionKeyDelegate == null)
                throw new ArgumentNullException("p_SetEncryptionKeyDelegate");
            if(p_SetInitialisationVectorDelegate == null)
                throw new ArgumentNullException("p_SetInitialisationVectorDelegate");

            m_GetEncryptionKeyDelegate = p_GetEncryptionKeyDelegate;
            m_GetInitialisationVectorDelegate = p_GetInitialisationVectorDelegate;
            m_SetEncryptionKeyDelegate = p_SetEncryptionKeyDelegate;
            m_SetInitialisationVectorDelegate = p_SetInitialisationVectorDelegate;
        }

        public IEncryptionKeys ObtainKeys(bool p_CreateNewKeysIfRequired)
        {
            byte[] key = m_GetEncryptionKeyDelegate();
            byte[] iv = m_GetInitialisationVectorDelegate();
            // A pair counts as missing if either part is null or has no bytes, so a stored key
            // with no IV still leads to both being replaced.
            bool hasKeysAreMissing = IsEmpty(key) || IsEmpty(iv);

            IEncryptionKeys result;

            // Both operands are plain bools, so & gives the same result as &&. Generation runs
            // only when something is missing and the caller allows creation.
            if(hasKeysAreMissing & p_CreateNewKeysIfRequired)
            {
                using(Rijndael rijndael = Rijndael.Create())
                {
                    key = rijndael.Key;
                    iv = rijndael.IV;
                    // The new pair goes to the setters before it is returned, so if the getters
                    // return what was set, later calls reuse it rather than generating again.
                    m_SetEncryptionKeyDelegate(key);
                    m_SetInitialisationVectorDelegate(iv);
                    result = new RijndaelEncryptionKeys(key, iv);
                }
            }
            else if(!hasKeysAreMissing)
            {//don't create new keys only if they already exist
                result = new RijndaelEncryptionKeys(key, iv);
            }
            else
            {
                // Missing keys with creation disallowed yield VoidEncryptionKeys rather than null
                // or an exception.
                result = new VoidEncryptionKeys();
            }

            return result;
        }

        public void SaveKeys(IEncryptionKeys p_Keys)
        {
            if(p_Keys == null)
                throw new ArgumentNullException("p_Keys");

            m_SetEncryptionKeyDelegate(p_Keys.Key);
            m_SetInitialisationVectorDelegate(p_Keys.InitialisationVector);
        }

        private bool IsEmpty(byte[] p_Bytes)
        {
            return p_Bytes == null || !p_Bytes.Any();
        }
    }
}
