/*
 * Adds an exception type that carries no extra data; handlers tell it apart from other failures
 * only by its type, not by fields or codes.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions
{
    public class SitecoreWebServiceHistoryEngineNotConfiguredException : System.Exception
    {
        public SitecoreWebServiceHistoryEngineNotConfiguredException() : base() { }
        public SitecoreWebServiceHistoryEngineNotConfiguredException(String p_Message) : base(p_Message) { }
        /// <summary>
        /// Forwards both arguments to the base, so Message and InnerException behave exactly as for
        /// System.Exception.
        /// </summary>
        public SitecoreWebServiceHistoryEngineNotConfiguredException(String p_Message, System.Exception p_Exception) : base(p_Message, p_Exception) { }

    }
}
