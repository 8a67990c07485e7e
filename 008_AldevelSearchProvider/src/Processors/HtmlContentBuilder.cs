/*
 * Builds an HTML document in memory: the constructor opens html and body, each added element
 * becomes a div, and GetHtml closes both tags and returns the text. GetHtml should be called once,
 * after all additions, because it ends the open tags.
 */
using System;
using System.IO;
using System.Web.UI;
using Aldevel.Framework.CNL;
using Sitecore.ContentSearch;

namespace Aldevel.SearchProvider.Processors {
    public class HtmlContentBuilder : IDisposable {
        private const string SPACE_HTML_CHARACTER = "&nbsp;";

        /// <summary>
        /// Writes into m_HtmlContent, so the markup accumulates there until GetHtml reads it.
        /// </summary>
        private readonly HtmlTextWriter m_HtmlWriter;
        private readonly StringWriter m_HtmlContent = new StringWriter();

        public HtmlContentBuilder() {
            m_HtmlWriter = new HtmlTextWriter(m_HtmlContent);
            m_HtmlWriter.RenderBeginTag(HtmlTextWriterTag.Html);
            m_HtmlWriter.RenderBeginTag(HtmlTextWriterTag.Body);
        }

        public void AddElement(string p_Key, object p_Value, bool p_IncludeFieldName) {
            Precondition.NotEmpty(p_Key, () => p_Key);
            Precondition.NotNull(p_Value, () => p_Value);

            m_HtmlWriter.RenderBeginTag(HtmlTextWriterTag.Div);
            // With the name included, the div reads as the bold key, then a non-breaking space,
            // then the value.
            if (p_IncludeFieldName) {
                m_HtmlWriter.RenderBeginTag(HtmlTextWriterTag.B);
                m_HtmlWriter.Write(p_Key);
                m_HtmlWriter.RenderEndTag();
                m_HtmlWriter.Write(SPACE_HTML_CHARACTER);
            }
            m_HtmlWriter.Write(p_Value);
            m_HtmlWriter.RenderEndTag();
        }

        public void AddField(IIndexableDataField p_Field, bool p_IncludeFieldName) {
            Precondition.NotNull(p_Field, () => p_Field);
            AddElement(p_Field.Name, p_Field.Value, p_IncludeFieldName);
        }

        public string GetHtml() {
            // Closing tags
            m_HtmlWriter.RenderEndTag();
            m_HtmlWriter.RenderEndTag();

            return m_HtmlContent.ToString();
        }

        public void Dispose() {
            // Only the string writer is disposed; the HTML writer wraps it.
            if (m_HtmlContent != null)
                m_HtmlContent.Dispose();
        }
    }
}
