/*
 * Sends one expanded security entity with its members to a security provider on a worker thread,
 * using a single client call with the provider id and ordering id. If the call fails with an HTTP
 * client exception, the error is logged together with the message from the response body. Any
 * other exception produces a warning, with the details at debug level. The message is stored on
 * the shared handler context instead of being rethrown, and the done event is set in finally.
 */
using System;
using System.Reflection;
using System.Threading;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
	public class SetSecurityEntityWithMembersThreadHandler : IThreadHandler
	{
		private readonly ICloudPlatformClient m_CloudPlatformClient;
		private readonly ExpandedSecurityEntity m_ExpandedSecurityEntity;
		private readonly string m_SecurityProviderId;
		private readonly long m_OrderingId;
		private readonly ManualResetEvent m_DoneEvent;
		private readonly ThreadHandlerContext m_ThreadHandlerContext;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public SetSecurityEntityWithMembersThreadHandler(ICloudPlatformClient p_CloudPlatformClient,
			ExpandedSecurityEntity p_ExpandedSecurityEntity, string p_SecurityProviderId, long p_OrderingId,
			ManualResetEvent p_DoneEvent, ThreadHandlerContext p_ThreadHandlerContext)
		{
			Framework.CNL.Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
			Framework.CNL.Precondition.NotNull(p_ExpandedSecurityEntity, () => p_ExpandedSecurityEntity);
			Framework.CNL.Precondition.NotEmpty(p_SecurityProviderId, () => p_SecurityProviderId);
			Framework.CNL.Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
			Framework.CNL.Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
			m_CloudPlatformClient = p_CloudPlatformClient;
			m_ExpandedSecurityEntity = p_ExpandedSecurityEntity;
			m_SecurityProviderId = p_SecurityProviderId;
			m_OrderingId = p_OrderingId;
			m_DoneEvent = p_DoneEvent;
			m_ThreadHandlerContext = p_ThreadHandlerContext;
		}

		/// <summary>
		/// The argument is ignored; every input was fixed by the constructor.
		/// </summary>
		public void Process(object p_ThreadContext)
		{
			s_Logger.TraceEntering("Process");
			try
			{
				m_CloudPlatformClient.SetSecurityEntityWithMembers(m_SecurityProviderId, m_ExpandedSecurityEntity, m_OrderingId);
			}
			catch (HttpClientException httpException)
			{
				string errorMessage = string.Format("An error has occurred while trying to set the security entity '{0}' to the security provider '{1}'. Error: {2}", m_ExpandedSecurityEntity.Identity.Name, m_SecurityProviderId, httpException.GetResponseBodyObject().Message);
				s_Logger.Error(errorMessage, httpException);
				m_ThreadHandlerContext.SetException(errorMessage, httpException);
			}
			catch (Exception exception)
			{
				string errorMessage = string.Format("An error has occurred while trying to set the security entity '{0}' to the security provider '{1}'. Use Synchronize Sitecore Permissions to re-send the permissions.", m_ExpandedSecurityEntity.Identity.Name, m_SecurityProviderId);
				s_Logger.Warn(errorMessage);
				s_Logger.Debug(exception.Message, exception);
				m_ThreadHandlerContext.SetException(errorMessage, exception);
			}
			finally
			{
				// Always set, so that the waiting caller resumes after both success and failure.
				m_DoneEvent.Set();
			}
			s_Logger.TraceExiting("Process");
		}
	}
}
