/*
 * Adds a plain subclass of System.Exception whose three constructors mirror the base overloads, so
 * only its type distinguishes it.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions
{
    public class SitecoreWebServiceRoleNotFoundException : System.Exception
    {
        public SitecoreWebServiceRoleNotFoundException() : base() { }
        public SitecoreWebServiceRoleNotFoundException(String p_Message) : base(p_Message) { }
        /// <summary>
        /// Keeps the triggering exception available as InnerException when this one is thrown.
        /// </summary>
        public SitecoreWebServiceRoleNotFoundException(String p_Message, System.Exception p_Exception) : base(p_Message, p_Exception) { }

    }
}
