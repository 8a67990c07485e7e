/*
 * Hands out streams on one store, for reading, writing or a given FileMode.
 */
using System.IO;

namespace Aldevel.Connectors.Utilities.Encryption
{
  public interface IStreamFactory
  {
    Stream GetStream(FileMode p_FileMode);

    Stream GetReadStream();

    Stream GetWriteStream();
  }
}
