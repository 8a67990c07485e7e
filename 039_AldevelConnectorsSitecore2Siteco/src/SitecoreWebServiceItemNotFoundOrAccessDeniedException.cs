/*
 * Declares an exception type that is distinguishable only by its type; its constructors pass an
 * optional message and an optional inner exception straight to System.Exception.
 */
using System;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebServiceExceptions
{
    public class SitecoreWebServiceItemNotFoundOrAccessDeniedException : System.Exception
    {
        public SitecoreWebServiceItemNotFoundOrAccessDeniedException() : base() { }
        public SitecoreWebServiceItemNotFoundOrAccessDeniedException(String p_Message) : base(p_Message) { }
        /// <summary>
        /// Chains the underlying exception through InnerException instead of discarding it.
        /// </summary>
        public SitecoreWebServiceItemNotFoundOrAccessDeniedException(String p_Message, System.Exception p_Exception) : base(p_Message, p_Exception) { }

    }
}
