/*
 * Provides an exception type that extends System.Exception without adding state; each of the three
 * constructors just hands its arguments to the base.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions
{
    public class SitecoreWebServiceInvalidCredentialException : System.Exception
    {
        public SitecoreWebServiceInvalidCredentialException() : base() { }
        public SitecoreWebServiceInvalidCredentialException(String p_Message) : base(p_Message) { }
        /// <summary>
        /// Passing the caught exception here preserves it as InnerException for logging.
        /// </summary>
        public SitecoreWebServiceInvalidCredentialException(String p_Message, System.Exception p_Exception) : base(p_Message, p_Exception) { }

    }
}
