/*
 * Exception for a license code that cannot be decrypted or read back into a license; a catch for
 * InvalidLicenseException also catches it.
 */
using System;

namespace Aldevel.SearchProvider.Licensing.Exceptions
{
    public class InvalidLicenseCodeException : InvalidLicenseException
    {
        public InvalidLicenseCodeException()  { }

        public InvalidLicenseCodeException( string p_Message )
            : base( p_Message )
        { }

        public InvalidLicenseCodeException( string p_Message, Exception p_Exception )
            : base( p_Message, p_Exception )
        { }
    }
}
