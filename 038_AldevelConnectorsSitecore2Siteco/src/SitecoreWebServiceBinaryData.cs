using System;
using System.IO;
using System.Xml.Serialization;

namespace Aldevel.Connectors.Sitecore2.SitecoreWebService
{
    /// <summary>
    /// The content of a media item. The stream is read once into Content, which is what travels in
    /// the SOAP answer.
    /// </summary>
    [Serializable]
    public class SitecoreWebServiceBinaryData
    {
        public byte[] Content { get; set; }

        [XmlIgnore]
        public Stream BinaryStream
        {
            get { return Content == null ? null : new MemoryStream(Content, false); }
            set
            {
                if (value == null)
                {
                    Content = null;
                    return;
                }
                using (value)
                using (var buffer = new MemoryStream())
                {
                    value.CopyTo(buffer);
                    Content = buffer.ToArray();
                }
            }
        }
    }
}
