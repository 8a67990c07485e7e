/*
 * Supplies new readable or writable streams over one backing store.
 */
using System.IO;

namespace Aldevel.Framework.Encryption
{
    public interface IStreamFactory
    {
        Stream GetReadStream();

        Stream GetWriteStream();
    }
}
