/*
 * Exception carrying a fixed message and the original error as its inner exception; the package
 * builder's Build throws it when compressing fails.
 */
using System;
using Aldevel.Framework.Exceptions;

namespace Aldevel.SearchProvider.Applications.Admin.DiagnosticPackage
{
    public class CouldNotBuildDiagnosticPackageException : AldevelSearchProviderException
    {
        private const string DEFAULT_MESSAGE = "Could not build the Aldevel diagnostic package";

        public CouldNotBuildDiagnosticPackageException(Exception p_InnerException)
            : base(DEFAULT_MESSAGE, p_InnerException)
        {
        }
    }
}
