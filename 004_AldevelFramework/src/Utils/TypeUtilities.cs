using System;
using System.IO;
using System.Reflection;
using System.Web.Hosting;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Sitecore.IO;

namespace Aldevel.Framework.Utils
{
	/// <summary>
	/// Helpers to name types and to test for assembly files on disk.
	/// </summary>
	public static class TypeUtilities
	{
        #region Constants

        private const string ASSEMBLY_EXTENSION = ".dll";
        private const string BIN_RELATIVE_PATH = "/bin/";

        #endregion

        #region Public Methods

		/// <summary>
		/// Returns a string containing the value of the type <paramref name="p_Type"/> and the assembly that declares it:
		/// TypeName, DeclaringAssemblyName
		/// </summary>
		/// <param name="p_Type">Type to get the assembly qualified name for.</param>
		/// <returns>A string containing the value of the assembly qualified name of the type</returns>
		/// <exception cref="ArgumentNullException">If <paramref name="p_Type" /> is <see langword="null"/>.</exception>
		public static string GetAssemblyQualifiedTypeName(Type p_Type)
		{
			p_Type.NotNull(()=>p_Type);
			// Uses only the simple assembly name, without version, culture or public key token, so
			// the result resolves against whatever version is loaded.
			return string.Format("{0}, {1}", p_Type.FullName, p_Type.Assembly.GetName().Name);
		}

        /// <summary>
        /// Check if the specified assembly string exists.
        /// </summary>
        /// <param name="p_AssemblyName">The assembly string.</param>
        /// <returns>True if the assembly exists; otherwise, false.</returns>
        /// <exception cref="ArgumentNullException">if <paramref name="p_AssemblyName"/> is <see langword="null"/>.</exception>
        /// <exception cref="HttpException">If the HttpContext is not available.</exception>
        public static bool AssemblyExists(string p_AssemblyName)
        {
            p_AssemblyName.NotNull(() => p_AssemblyName);

            string assemblyFilePath = p_AssemblyName;
            // A bare file name is resolved against the bin folder; a value holding any slash is
            // used as a path as it stands.
            if ((assemblyFilePath.IndexOf('/') < 0) && (assemblyFilePath.IndexOf('\\') < 0))
            {
                if (HostingEnvironment.IsHosted)
                {
                    assemblyFilePath = BIN_RELATIVE_PATH + assemblyFilePath;
                }
                else
                {
                    // Outside a web host the folder of the executing assembly's code base is used
                    // instead of the virtual "/bin/" path.
                    assemblyFilePath = Path.Combine(Path.GetDirectoryName(FileUtil.GetFilePathFromFileUri(Assembly.GetExecutingAssembly().CodeBase)), assemblyFilePath);
                }
            }

            // Both "Foo" and "Foo.DLL" are accepted; the extension check ignores case.
            if (!assemblyFilePath.EndsWith(ASSEMBLY_EXTENSION, StringComparison.OrdinalIgnoreCase))
            {
                assemblyFilePath += ASSEMBLY_EXTENSION;
            }

            bool assemblyExists = FileUtil.Exists(FileUtil.MapPath(assemblyFilePath));

            s_Logger.Debug("Assembly '{0}' {1}.", assemblyFilePath, assemblyExists ? "exists" : "does not exist");

            return assemblyExists;
        }

		#endregion

		#region Fields

	    /// <summary>
	    /// Static field initializers run in textual order, but this logger is the only static
	    /// field, so it is set before any method runs.
	    /// </summary>
	    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		#endregion
	}
}
