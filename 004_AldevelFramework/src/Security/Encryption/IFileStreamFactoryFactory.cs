/*
 * Builds a stream factory that targets one file, given its folder and file name.
 */
using Aldevel.Framework.Encryption;

namespace Aldevel.Framework.Security.Encryption
{
	public interface IFileStreamFactoryFactory
	{
		IStreamFactory CreateFileStreamFactory(string p_FolderPath, string p_FileName);
	}
}
