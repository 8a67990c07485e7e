/*
 * Declares an exception type without members of its own; handlers recognise it purely by type, and
 * all data lives in System.Exception.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions
{
    public class SitecoreWebServiceSiteNotFoundException : System.Exception
    {
        public SitecoreWebServiceSiteNotFoundException() : base() { }
        public SitecoreWebServiceSiteNotFoundException(String p_Message) : base(p_Message) { }
        /// <summary>
        /// The inner exception argument is forwarded so the original failure is not lost.
        /// </summary>
        public SitecoreWebServiceSiteNotFoundException(String p_Message, System.Exception p_Exception) : base(p_Message, p_Exception) { }

    }
}
