/*
 * Signals that a search index's configuration is not an AldevelIndexConfiguration, appending the
 * found and expected full type names to the caller's message.
 */
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Exceptions;
using Sitecore.ContentSearch;

namespace Aldevel.UI.Core.Exceptions
{
    public class ExpectedAldevelIndexConfigurationException :
        AldevelSearchProviderException
    {
        public ExpectedAldevelIndexConfigurationException()
        {
        }

        /// <summary>
        /// The index and its Configuration are dereferenced while the message is built, so neither
        /// may be null.
        /// </summary>
        public ExpectedAldevelIndexConfigurationException(string p_Message, ISearchIndex p_SearchIndex)
            : base(string.Format("{0} The configuration type \"{1}\" was found when \"{2}\" was expected.", p_Message, p_SearchIndex.Configuration.GetType().FullName, typeof(AldevelIndexConfiguration).FullName))
        {
        }
    }
}
