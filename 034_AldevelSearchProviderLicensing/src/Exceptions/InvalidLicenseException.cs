/*
 * Base exception for license failures; the code-parsing and missing-file exceptions derive from
 * it, so one catch of this type handles both.
 */
using System;

namespace Aldevel.SearchProvider.Licensing.Exceptions
{
    public class InvalidLicenseException : Exception
    {
        public InvalidLicenseException()
        { }

        public InvalidLicenseException( string p_Message ) : base( p_Message )
        { }

        public InvalidLicenseException( string p_Message, Exception p_Exception ) : base( p_Message, p_Exception )
        { }
    }
}
