/*
 * Turns one XML condition node into an HttpWaitAndRetryCondition built from six sub-conditions,
 * one for each supported attribute: request method, request URI match and non-match, response
 * status code, and response content match and non-match. Parse reads each attribute as a raw
 * string and passes it unchanged to the matching sub-condition constructor. How an absent or empty
 * attribute is treated, and what syntax each value follows, is decided by those sub-condition
 * types, not here.
 */
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils.Rest.RetrySubConditions;
using Aldevel.Framework.Xml;

namespace Aldevel.Framework.Utils.Rest
{
    /// <summary>
    /// Parses an <see cref="IHttpWaitAndRetryCondition"/> from xml node.
    /// </summary>
    public class HttpWaitAndRetryConditionXmlParser : IHttpWaitAndRetryConditionXmlParser
    {
        #region Constants

        // Attribute names
        private const string REQUEST_METHODS_ATTRIBUTE = "requestMethods";
        private const string REQUEST_URI_MATCH_ATTRIBUTE = "requestUriMatch";
        private const string REQUEST_URI_DOES_NOT_MATCH_ATTRIBUTE = "requestUriDoesNotMatch";
        private const string STATUS_CODES_ATTRIBUTE = "statusCodes";
        private const string RESPONSE_MATCH_ATTRIBUTE = "responseMatch";
        private const string RESPONSE_DOES_NOT_MATCH_ATTRIBUTE = "responseDoesNotMatch";

        #endregion

        #region IHttpWaitAndRetryConditionXmlParser implementation

        /// <summary>
        /// <see cref="IHttpWaitAndRetryConditionXmlParser.Parse"/>
        /// </summary>
        public IHttpWaitAndRetryCondition Parse(XmlNode p_Node)
        {
            Precondition.NotNull(p_Node, () => () => p_Node);

            // Nothing is validated here, and every sub-condition is created even when its
            // attribute is missing from the node.
            string requestMethods = p_Node.GetAttributeValue(REQUEST_METHODS_ATTRIBUTE);
            string requestUriMatch = p_Node.GetAttributeValue(REQUEST_URI_MATCH_ATTRIBUTE);
            string requestUriDoesNotMatch = p_Node.GetAttributeValue(REQUEST_URI_DOES_NOT_MATCH_ATTRIBUTE);
            string statusCodes = p_Node.GetAttributeValue(STATUS_CODES_ATTRIBUTE);
            string responseMatch = p_Node.GetAttributeValue(RESPONSE_MATCH_ATTRIBUTE);
            string responseDoesNotMatch = p_Node.GetAttributeValue(RESPONSE_DOES_NOT_MATCH_ATTRIBUTE);

            // The array always holds these six entries in this fixed order; how they combine into
            // one match is decided by HttpWaitAndRetryCondition.
            return new HttpWaitAndRetryCondition(new IHttpWaitAndRetrySubCondition[]
                                                        {
                                                            new RequestMethodMatch(requestMethods),
                                                            new RequestUriMatch(requestUriMatch),
                                                            new RequestUriDoesNotMatch(requestUriDoesNotMatch),
                                                            new ResponseStatusCodeMatch(statusCodes),
                                                            new ResponseContentMatch(responseMatch),
                                                            new ResponseContentDoesNotMatch(responseDoesNotMatch),
                                                        });
        }

        #endregion
    }
}
