/*
 * Tests the HTTP retry processor as configured from XML. CreateProcessor builds it through
 * Factory.CreateObject with one group that has a constant zero-interval retry strategy and one
 * condition on POST and the given status codes. CreateArgs builds pipeline args holding the failed
 * status, the method and a delegate that performs the call again. The tests count delegate calls
 * and check the success and abort flags after a matching retry, after a condition mismatch, after
 * the strategy runs out and with zero retries.
 */
using System;
using System.Net;
using System.Xml;
using Aldevel.Framework.Utils.Rest;
using Sitecore.Configuration;
using Xunit;

namespace Aldevel.Tests.Framework
{
    public class HttpWaitAndRetryTests
    {
        // The processor as a pipeline config declares it: one group retrying POSTs that failed with the given status codes.
        private static HttpWaitAndRetry CreateProcessor(string p_StatusCodes, int p_NumberOfRetry)
        {
            // The zero interval keeps retries from waiting; the list and raw hints hand the group
            // to AddGroup and the condition element as-is to AddCondition.
            var document = new XmlDocument();
            document.LoadXml(
                "<processor type='Aldevel.Framework.Utils.Rest.HttpWaitAndRetry, Aldevel.Framework'><groups hint='list:AddGroup'>" +
                "<group type='Aldevel.Framework.Utils.Rest.HttpWaitAndRetryGroup, Aldevel.Framework'>" +
                "<RetryStrategy type='Aldevel.Framework.Utils.Rest.ConstantIntervalRetryStrategy, Aldevel.Framework'>" +
                "<NumberOfRetry>" + p_NumberOfRetry + "</NumberOfRetry><Interval>00:00:00</Interval></RetryStrategy>" +
                "<conditions hint='raw:AddCondition'><condition requestMethods='POST' statusCodes='" + p_StatusCodes + "' /></conditions>" +
                "</group></groups></processor>");
            return (HttpWaitAndRetry)Factory.CreateObject(document.DocumentElement, true);
        }

        private static HttpRetryExceptionPipelineArgs CreateArgs(string p_Method, HttpStatusCode p_StatusCode, RestCallHandlerDelegate p_Call)
        {
            // The pipeline name, message, URI and "{}" body are fixed; only the method, the failed
            // status and the call vary.
            return new HttpRetryExceptionPipelineArgs("httpRetry", p_StatusCode, "failed", p_Method, "http://127.0.0.1/push", "{}", p_Call);
        }

        [Fact]
        public void MatchingFailure_IsRetried_AndTheRetriedResponseIsKept()
        {
            // Counts how often the processor calls the request again.
            int calls = 0;
            var args = CreateArgs("POST", HttpStatusCode.ServiceUnavailable, (p_Method, p_Uri, p_Content, p_Stream) => { calls++; return "pushed"; });

            CreateProcessor("503", 3).Process(args);

            Assert.True(args.IsSuccessful);
            // After a successful retry the args are both successful and aborted.
            Assert.True(args.Aborted);
            Assert.Equal("pushed", args.ResponseContent);
            // The first retry succeeds, so no second call is made although three are allowed.
            Assert.Equal(1, calls);
        }

        [Fact]
        public void Retries_StopWhenTheConditionsNoLongerMatch_OrTheStrategyRunsOut()
        {
            int calls = 0;
            // Throws an exception that is no HTTP error, so every call made with it fails.
            RestCallHandlerDelegate failing = (p_Method, p_Uri, p_Content, p_Stream) => { calls++; throw new InvalidOperationException("down"); };

            // GET does not match the POST condition, so no retry is tried.
            var otherMethod = CreateArgs("GET", HttpStatusCode.ServiceUnavailable, failing);
            CreateProcessor("503", 3).Process(otherMethod);
            Assert.False(otherMethod.IsSuccessful);
            Assert.Equal(0, calls);

            // A failure that is no HTTP error counts as 404, which the 503 group does not retry.
            var changedStatus = CreateArgs("POST", HttpStatusCode.ServiceUnavailable, failing);
            CreateProcessor("503", 3).Process(changedStatus);
            Assert.False(changedStatus.IsSuccessful);
            // The counter is shared: 1 here is the single retry whose 404 ended the group.
            Assert.Equal(1, calls);

            var exhausted = CreateArgs("POST", HttpStatusCode.ServiceUnavailable, failing);
            // With 404 also matched, retries go on until the strategy stops at 2, taking the
            // shared count from 1 to 3.
            CreateProcessor("503|404", 2).Process(exhausted);
            Assert.False(exhausted.IsSuccessful);
            Assert.Equal(3, calls);
        }

        [Fact]
        public void AGroupAllowingNoRetry_EndsWithItsFailureActions()
        {
            int calls = 0;
            var args = CreateArgs("POST", HttpStatusCode.ServiceUnavailable, (p_Method, p_Uri, p_Content, p_Stream) => { calls++; return "pushed"; });

            // Zero retries allow no call, so the group's failure ends the run, which also leaves
            // the args aborted.
            CreateProcessor("503", 0).Process(args);

            Assert.False(args.IsSuccessful);
            Assert.True(args.Aborted);
            Assert.Equal(0, calls);
        }
    }
}
