/*
 * Builds an exception whose Message is a small XML document holding the message text, the numeric
 * error code and the flattened inner exception. Both public constructors pass the plain message to
 * the base class and store the XML from Encode, which Message then returns.
 */
using System;
using System.Diagnostics;
using System.Resources;

using System.Xml;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService.Exceptions
{
	public class SitecoreWebServiceException : Exception
	{

		#region Constants

		private const string LINE_BREAK = "\r\n";
		private const string SPACE = " ";

		#endregion Constants

		#region Attributes

		private string m_XmlException;

		/// <summary>
		/// Returns the XML string instead of the base message; it is null after the protected
		/// constructor, which never sets it.
		/// </summary>
		public override string Message
		{
			get { return m_XmlException; }
		}

		#endregion Attributes

		#region Constructors

		public SitecoreWebServiceException( ErrorCodes p_ErrorCode, string p_Message )
			: base( p_Message )
		{
			m_XmlException = Encode( p_ErrorCode, p_Message, null );
		}

		public SitecoreWebServiceException( ErrorCodes p_ErrorCode, string p_Message, Exception p_InnerException )
			: base( p_Message )
		{
			m_XmlException = Encode( p_ErrorCode, p_Message, p_InnerException );
		}

		protected SitecoreWebServiceException()
		{		
		}

		#endregion Constructors


		#region Private Methods

		private string Encode( ErrorCodes p_ErrorCode, string p_Message, Exception p_InnerException )
		{
			string xml = "";

			try
			{
				XmlDocument oXmlExceptionDoc = new XmlDocument();
				XmlNode oException = oXmlExceptionDoc.CreateNode( XmlNodeType.Element, "exception", null);
				oXmlExceptionDoc.AppendChild( oException );

				XmlNode oMessage = oXmlExceptionDoc.CreateNode( XmlNodeType.Element, "message", null );
				oMessage.InnerText = p_Message;
				oException.AppendChild( oMessage );

				XmlNode oErrorCode = oXmlExceptionDoc.CreateNode( XmlNodeType.Element, "errorcode", null );
				// Stores the enum's integer value, so a member with value 3 becomes "3".
				oErrorCode.InnerText = Convert.ToString( (int) p_ErrorCode );
				oException.AppendChild( oErrorCode );

				// Always appended, left empty without an inner exception.
				XmlNode oInnerException = oXmlExceptionDoc.CreateNode( XmlNodeType.Element, "innerstack", null );
				if ( p_InnerException != null )
				{
					// Only "\r\n" pairs become spaces, so the trace text stays on one line.
					oInnerException.InnerText = p_InnerException.ToString().Replace( LINE_BREAK, SPACE );
				}
				oException.AppendChild( oInnerException );

				xml = oXmlExceptionDoc.OuterXml;
			}
			catch ( Exception ex )
			{
				// On failure this asserts in debug builds, and Encode returns the empty string.
				Debug.Assert( false, ex.Message );
			}

			return xml;
		}

		#endregion Private Methods
	}
}
