/*
 * Sends one expanded security entity with its mappings to a security provider on a worker thread,
 * through a single client call that carries the provider id and ordering id. HTTP client failures
 * are logged as errors that include the message from the response body. Any other failure is
 * logged as a warning, with the exception details only at debug level. In both cases the message
 * is recorded on the shared handler context and not rethrown, and the done event is set in finally
 * so that the waiting caller always resumes.
 */
using System;
using System.Reflection;
using System.Threading;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
	public class SetSecurityEntityWithMappingsThreadHandler : IThreadHandler
	{
		private readonly ICloudPlatformClient m_CloudPlatformClient;
		private readonly ExpandedSecurityEntity m_ExpandedSecurityEntity;
		private readonly string m_SecurityProviderId;
		private readonly long m_OrderingId;
		private readonly ManualResetEvent m_DoneEvent;
		private readonly ThreadHandlerContext m_ThreadHandlerContext;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		public SetSecurityEntityWithMappingsThreadHandler(ICloudPlatformClient p_CloudPlatformClient,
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
		/// The p_ThreadContext argument is unused; the entity, provider id and ordering id all come
		/// from the constructor.
		/// </summary>
		public void Process(object p_ThreadContext)
		{
			s_Logger.TraceEntering("Process");
			try
			{
				m_CloudPlatformClient.SetSecurityEntityWithMappings(m_SecurityProviderId, m_ExpandedSecurityEntity, m_OrderingId);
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
				// Released in finally whatever the outcome, so a caller waiting on many handlers
				// is never left blocked by this one.
				m_DoneEvent.Set();
			}
			s_Logger.TraceExiting("Process");
		}
	}
}
