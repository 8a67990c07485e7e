/*
 * Declares an exception type with no members of its own beyond System.Exception, so a catch block
 * can single it out by type alone.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions
{
    public class SitecoreWebServiceDatabaseNotFoundException : System.Exception
    {
        public SitecoreWebServiceDatabaseNotFoundException() : base() { }
        public SitecoreWebServiceDatabaseNotFoundException(String p_Message) : base(p_Message) { }
        /// <summary>
        /// The wrapped exception becomes InnerException, keeping the original cause and its stack
        /// trace.
        /// </summary>
        public SitecoreWebServiceDatabaseNotFoundException(String p_Message, System.Exception p_Exception) : base(p_Message, p_Exception) { }

    }
}
