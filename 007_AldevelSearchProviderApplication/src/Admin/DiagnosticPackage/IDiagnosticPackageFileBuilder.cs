/*
 * Contract for producing a file at the given path and returning its file info.
 */
using Aldevel.Framework.Files;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
	public interface IDiagnosticPackageFileBuilder
	{
		#region Methods

		IFileInfo Build(string p_BuiltFilePath);

		#endregion
	}
}
