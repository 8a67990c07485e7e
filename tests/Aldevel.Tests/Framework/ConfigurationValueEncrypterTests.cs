/*
 * Checks that a value encrypted by ConfigurationValueEncrypter is decrypted by a second encrypter
 * built from the same settings, and that the keys are kept in a file under the data folder. It
 * also checks that SafeDecrypt returns a never-encrypted value unchanged. A dictionary-backed
 * ISettings supplies the two settings involved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Aldevel.Framework;
using Aldevel.Framework.Security;
using Aldevel.Framework.Utils;
using Xunit;

namespace Aldevel.Tests.Framework
{
    public class ConfigurationValueEncrypterTests
    {
        private class Settings : ISettings
        {
            /// <summary>
            /// Maps setting names to raw string values. Any name that is absent falls back to the
            /// caller's default.
            /// </summary>
            public readonly Dictionary<string, string> Values = new Dictionary<string, string>();

            /// <summary>
            /// bool.Parse and int.Parse throw on a malformed value instead of falling back to the
            /// default.
            /// </summary>
            public bool GetBoolSetting(string p_Name, bool p_DefaultValue) => Values.TryGetValue(p_Name, out var value) ? bool.Parse(value) : p_DefaultValue;

            public int GetIntSetting(string p_Name, int p_DefaultValue) => Values.TryGetValue(p_Name, out var value) ? int.Parse(value) : p_DefaultValue;

            public string GetSetting(string p_Name, string p_DefaultValue) => Values.TryGetValue(p_Name, out var value) ? value : p_DefaultValue;
        }

        [Fact]
        public void EncryptedValue_IsReadBackByANewEncrypter_WithTheKeysKeptUnderTheDataFolder()
        {
            // The N format gives 32 hex digits with no hyphens, making the folder name unique to
            // each run.
            string dataFolder = "f4a-data-" + Guid.NewGuid().ToString("N");
            var settings = new Settings();
            // The File.Exists check below shows this path resolving under the application base
            // directory.
            settings.Values["DataFolder"] = "/" + dataFolder;
            // Turns on file storage for the encryption keys. The second encrypter uses this
            // storage to find the same keys.
            settings.Values["Aldevel.Encryption.UseEncryptionKeysFileStorage"] = "true";
            try
            {
                string encrypted = new ConfigurationValueEncrypter(new AldevelSettings(settings)).Encrypt("api key 123");

                Assert.NotEqual("api key 123", encrypted);
                Assert.Equal("api key 123", new ConfigurationValueEncrypter(new AldevelSettings(settings)).Decrypt(encrypted));
                Assert.True(File.Exists(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFolder, "Aldevel", "ConfigurationEncryptionKeys", "IndexingEncryptionKeys")));
                // A value that was never encrypted (no Base64) comes back as it is.
                Assert.Equal("plain value!", new ConfigurationValueEncrypter(new AldevelSettings(settings)).SafeDecrypt("plain value!", null));
            }
            finally
            {
                // Deleting the whole data folder removes the keys file along with it.
                Directory.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, dataFolder), true);
            }
        }
    }
}
