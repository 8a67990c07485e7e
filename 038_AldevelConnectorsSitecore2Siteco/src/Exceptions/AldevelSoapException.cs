using System;
using System.Web.Services.Protocols;
using System.Xml;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions
{
    /// <summary>
    /// SOAP fault raised by a web method; its detail names the method and the original exception's
    /// type and message, so the caller can tell the service's exceptions apart.
    /// </summary>
    public class AldevelSoapException : SoapException
    {
        public AldevelSoapException(Exception p_Exception, string p_MethodName, string p_Namespace, XmlQualifiedName p_FaultCode)
            : base(p_Exception.Message, p_FaultCode, p_MethodName, CreateDetail(p_Exception, p_MethodName, p_Namespace), p_Exception)
        {
        }

        private static XmlNode CreateDetail(Exception p_Exception, string p_MethodName, string p_Namespace)
        {
            var document = new XmlDocument();
            XmlNode detail = document.CreateElement(DetailElementName.Name, DetailElementName.Namespace);
            detail.AppendChild(document.CreateElement("MethodName", p_Namespace)).InnerText = p_MethodName;
            detail.AppendChild(document.CreateElement("ExceptionType", p_Namespace)).InnerText = p_Exception.GetType().FullName;
            detail.AppendChild(document.CreateElement("Message", p_Namespace)).InnerText = p_Exception.Message;
            return detail;
        }
    }
}
