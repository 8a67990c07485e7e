/*
 * Mutable snapshot of a failing request and its latest result. HttpWaitAndRetry fills it from the
 * pipeline args, overwrites LastStatusCode and LastResponseBody after each failed retry, and
 * matches retry groups against it.
 */
using System.Net;
using Aldevel.Framework.Utils.Rest.RetrySubConditions;
using Aldevel.Framework.Serialization;

namespace Aldevel.Framework.Utils.Rest
{
    public class HttpRetryInfo
    {
        public string RequestUri
        {
            get;
            set;
        }

        public string RequestMethod
        {
            get;
            set;
        }

        public string RequestContent
        {
            get;
            set;
        }

        public byte[] RequestStreamContent
        {
            get;
            set;
        }

        public HttpStatusCode LastStatusCode
        {
            get;
            set;
        }

        public string LastResponseBody
        {
            get;
            set;
        }
    }
}
