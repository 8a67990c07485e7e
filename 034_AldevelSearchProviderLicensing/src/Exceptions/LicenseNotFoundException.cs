/*
 * Thrown when the license file is absent from its expected path; because it derives from
 * InvalidLicenseException, handlers for invalid licenses also catch it.
 */
using System;

namespace Aldevel.SearchProvider.Licensing.Exceptions
{
    public class LicenseNotFoundException : InvalidLicenseException
    {
        public LicenseNotFoundException() { }

        public LicenseNotFoundException(string p_Message) : base(p_Message) { }

        public LicenseNotFoundException( string p_Message, Exception p_Exception ) : base( p_Message, p_Exception )
        {
        }
    }
}
