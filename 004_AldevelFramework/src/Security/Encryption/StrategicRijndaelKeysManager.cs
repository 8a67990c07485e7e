/*
 * Chooses where the Rijndael encryption keys are stored, and loads or creates them.
 * UseEncryptionKeysFileStorage selects a file handler or a database handler; it is built lazily
 * and then reused for both reading and saving. In database mode, a failed load falls back to the
 * keys file under the data folder, so older file keys are copied into the database. If keys are
 * still missing and creation is allowed, new keys are generated and saved through the same
 * handler.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Reflection;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.Security.Encryption
{
  public class StrategicRijndaelKeysManager : IEncryptionKeysManager
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


    private readonly IAldevelSettings m_AldevelSettings;
    private readonly IEncryptionKeysHandlerFactory m_EncryptionKeysHandlerFactory;

    private readonly Lazy<IEncryptionKeysHandler> m_EncryptionKeysHandler;

    public StrategicRijndaelKeysManager(IAldevelSettings p_AldevelSettings, IEncryptionKeysHandlerFactory p_EncryptionKeysHandlerFactory)
    {
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);
      Precondition.NotNull(p_EncryptionKeysHandlerFactory, () => p_EncryptionKeysHandlerFactory);

      m_AldevelSettings = p_AldevelSettings;
      m_EncryptionKeysHandlerFactory = p_EncryptionKeysHandlerFactory;

      // The handler is not built until Value is first read, so constructing the manager touches
      // neither the database nor the file system.
      m_EncryptionKeysHandler = new Lazy<IEncryptionKeysHandler>(CreateEncryptionKeysHandler);
    }
    
    public void SaveKeys(IEncryptionKeys p_Keys)
    {
      Precondition.NotNull(p_Keys, () => p_Keys);

      m_EncryptionKeysHandler.Value.SetKeys(p_Keys);
    }

    public IEncryptionKeys ObtainKeys(bool p_CreateNewKeysIfRequired)
    {
      IEncryptionKeys keys = null;
      try
      {
        // Only CouldNotLoadEncryptionKeysException is handled here; any other exception from the
        // handler reaches the caller.
        keys = m_EncryptionKeysHandler.Value.GetKeys();
      }
      catch (CouldNotLoadEncryptionKeysException)
      {
        if (!m_AldevelSettings.UseEncryptionKeysFileStorage)
        {
          // In database mode, keys stored earlier in the file are looked up and, if found, copied
          // into the database.
          keys = TryGetKeysFromFileToSupportUpgradeCase();
        }

        // If nothing was found and creation is not allowed, the method returns null.
        if (keys == null && p_CreateNewKeysIfRequired)
        {
          keys = CreateNewEncryptionKeysAndSave();
        }
      }

      return keys;
    }

    private IEncryptionKeys CreateNewEncryptionKeysAndSave()
    {
      IEncryptionKeys keys;
      // Rijndael.Create generates a random key and IV. With the default 256-bit key and 128-bit
      // block they are 32 and 16 bytes, the sizes the converter and the stream handler expect.
      using (var rijndael = Rijndael.Create())
      {
        keys = new RijndaelEncryptionKeys(rijndael.Key, rijndael.IV);
        SaveKeys(keys);
      }
      return keys;
    }

    /// <summary>
    /// This is called only in database mode, because in file mode the primary handler is already
    /// the file handler.
    /// </summary>
    private IEncryptionKeys TryGetKeysFromFileToSupportUpgradeCase()
    {
      var encryptionKeysHandler = m_EncryptionKeysHandlerFactory.CreateFileStreamEncryptionKeysHandler(
        GetEncryptionKeysFolderPath(), 
        GetEncryptionKeysFileName());

      try
      {
        var keys = encryptionKeysHandler.GetKeys();
        // The keys are saved through the primary handler, which on this path is the database
        // handler.
        SaveKeys(keys);
        return keys;
      }
      catch (CouldNotLoadEncryptionKeysException)
      {
        s_Logger.Debug("We could not load Encryption Keys from file system. New keys will be created.");
        return null;
      }
    }

    private IEncryptionKeysHandler CreateEncryptionKeysHandler()
    {
      IEncryptionKeysHandler encryptionKeysHandler;

      if (m_AldevelSettings.UseEncryptionKeysFileStorage)
      {
        encryptionKeysHandler = m_EncryptionKeysHandlerFactory.CreateFileStreamEncryptionKeysHandler(
            GetEncryptionKeysFolderPath(),
            GetEncryptionKeysFileName()
            );
      }
      else
      {
        encryptionKeysHandler = m_EncryptionKeysHandlerFactory.CreateDatabaseEncryptionKeysHandler();
      }
      return encryptionKeysHandler;
    }

    private string GetEncryptionKeysFolderPath()
    {
      // Leading separators are stripped because Path.Combine drops the earlier parts when a later
      // part is rooted. For example, a DataFolder of "\App_Data" becomes "App_Data", giving
      // BaseDirectory\App_Data\Aldevel\ConfigurationEncryptionKeys\.
      var trimmedDataFolder = m_AldevelSettings.DataFolder.TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar, Path.PathSeparator);
      // The trailing separator is needed because FileStreamFactoryFactory applies
      // Path.GetDirectoryName to this path; without it, the ConfigurationEncryptionKeys segment
      // would be lost.
      return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, trimmedDataFolder, "Aldevel", "ConfigurationEncryptionKeys") + Path.DirectorySeparatorChar;
    }

    private string GetEncryptionKeysFileName()
    {
      return "IndexingEncryptionKeys";
    }
  }
}
