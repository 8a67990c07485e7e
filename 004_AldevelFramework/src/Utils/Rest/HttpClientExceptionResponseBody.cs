/*
 * Typed view over an error response's property bag that exposes its "message" and "errorCode"
 * entries as strings. HttpWaitAndRetry reads ErrorCode to detect access errors.
 */
using Aldevel.Framework.Serialization;

namespace Aldevel.Framework.Utils.Rest
{
    public class HttpClientExceptionResponseBody : AbstractCloudObject
    {
        public const string MESSAGE_PARAMETER_NAME = "message";
        public const string ERROR_CODE_PARAMETER_NAME = "errorCode";

        public string Message
        {
            // An absent entry is read with an empty string as the fallback rather than null.
            get { return GetProperty<string>(MESSAGE_PARAMETER_NAME, ""); }
            set { SetProperty(MESSAGE_PARAMETER_NAME, value); }
        }

        public string ErrorCode
        {
            get { return GetProperty<string>(ERROR_CODE_PARAMETER_NAME, ""); }
            set { SetProperty(ERROR_CODE_PARAMETER_NAME, value); }
        }
    }
}
