/*
 * Round-trips data through the framework and connectors Rijndael encrypters. Keys come either from
 * a file-backed keys manager or from test variables reached through delegates. A keys manager with
 * no keys file must fail until it is asked to create keys.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using FrameworkEncryption = Aldevel.Framework.Encryption;
using ConnectorsEncryption = Aldevel.Connectors.Utilities.Encryption;

namespace Aldevel.Tests.Encryption
{
    public class EncryptionTests
    {
        [Fact]
        public void FrameworkEncrypter_RoundTripsWithKeysFromKeysManagerFile()
        {
            // The GUID prefix keeps the keys file unique to each run, and the finally block
            // deletes it.
            string keysFile = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + FrameworkEncryption.RijndaelKeysManager.ENCRYPTION_KEYS_FILE_NAME);
            try
            {
                var manager = new FrameworkEncryption.RijndaelKeysManager(new FrameworkEncryption.FileStreamFactory(keysFile));
                // With true, ObtainKeys creates the keys when the file does not exist yet.
                manager.ObtainKeys(true);
                var encrypter = new FrameworkEncryption.RijndaelEncrypter(manager);
                byte[] secret = Encoding.UTF8.GetBytes("api key 123");

                byte[] encrypted = encrypter.EncryptData(secret);

                Assert.NotEqual(secret, encrypted);
                // A second encrypter over the same manager decrypts the data, so the round trip
                // rests on the shared keys and not on any one encrypter instance.
                Assert.Equal(secret, new FrameworkEncryption.RijndaelEncrypter(manager).DecryptData(encrypted));
            }
            finally
            {
                File.Delete(keysFile);
            }
        }

        [Fact]
        public void ConnectorsEncrypter_RoundTripsWithDelegateKeysManager()
        {
            byte[] key = null, iv = null;
            // The key and IV live in the two local variables. The getters read them and the
            // setters write them.
            var manager = new ConnectorsEncryption.DelegateRijndaelKeysManager(() => key, () => iv, k => key = k, v => iv = v);
            // Keys are created by a file-based manager over a fresh temp file and then saved into
            // the delegate manager.
            manager.SaveKeys(new ConnectorsEncryption.RijndaelKeysManager(new ConnectorsEncryption.FileStreamFactory(Path.GetTempFileName())).ObtainKeys(true));
            var encrypter = new ConnectorsEncryption.RijndaelEncrypter(manager);
            byte[] secret = Encoding.UTF8.GetBytes("password");

            Assert.Equal(secret, encrypter.DecryptData(encrypter.EncryptData(secret)));
        }

        [Fact]
        public void KeysManager_WithoutKeysFile_FailsUnlessAskedToCreate()
        {
            string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var manager = new ConnectorsEncryption.RijndaelKeysManager(new ConnectorsEncryption.FileStreamFactory(missing));

            // The encrypter reads its keys when it is constructed, so a missing file fails right
            // here with an IOException or one of its subclasses.
            Assert.ThrowsAny<IOException>(() => new ConnectorsEncryption.RijndaelEncrypter(manager));
            manager.ObtainKeys(true);
            // Once the keys exist, construction succeeds, and an empty array is then refused with
            // ArgumentNullException.
            Assert.Throws<ArgumentNullException>(() => new ConnectorsEncryption.RijndaelEncrypter(manager).EncryptData(new byte[0]));
            File.Delete(missing);
        }
    }
}
