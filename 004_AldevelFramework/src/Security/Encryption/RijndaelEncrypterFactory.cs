/*
 * Creates a Rijndael encrypter whose keys are managed by a StrategicRijndaelKeysManager built from
 * the settings. The keys are loaded first, or created and saved if none are found. They are also
 * returned to the caller through the out parameter, and the same manager is given to the
 * encrypter.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Encryption;
using Aldevel.Framework.Log;

using System.Reflection;

namespace Aldevel.Framework.Security.Encryption
{
  public class RijndaelEncrypterFactory : IRijndaelEncrypterFactory
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
    
    private readonly IEncryptionKeysHandlerFactory m_EncryptionKeysHandlerFactory;

    public RijndaelEncrypterFactory() : this(new EncryptionKeysHandlerFactory())
    {
    }

    internal RijndaelEncrypterFactory(IEncryptionKeysHandlerFactory p_EncryptionKeysHandlerFactory)
    {
      Precondition.NotNull(p_EncryptionKeysHandlerFactory, () => p_EncryptionKeysHandlerFactory);

      m_EncryptionKeysHandlerFactory = p_EncryptionKeysHandlerFactory;
    }

    public IEncrypter CreateEncrypter(IAldevelSettings p_AldevelSettings, out IEncryptionKeys p_EncryptionKeys)
    {
      s_Logger.TraceEntering("CreateEncrypter");
      
      Precondition.NotNull(p_AldevelSettings, () => p_AldevelSettings);

      var encryptionKeyManager = new StrategicRijndaelKeysManager(p_AldevelSettings, m_EncryptionKeysHandlerFactory);

      // Passing true means that, when no stored keys can be found, new keys are generated and
      // saved. The out value is therefore the stored keys, keys copied from the upgrade file, or
      // freshly made ones.
      p_EncryptionKeys = encryptionKeyManager.ObtainKeys(true);

      var encrypter = new RijndaelEncrypter(encryptionKeyManager);

      s_Logger.TraceExiting("CreateEncrypter");

      return encrypter;
    }
  }
}
