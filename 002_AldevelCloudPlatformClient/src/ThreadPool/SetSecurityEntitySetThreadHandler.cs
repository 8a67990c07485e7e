/*
 * Sends a whole set of security entities to a security provider on a worker thread. Process
 * serializes the set to a string, encodes it as UTF-8 and Deflate-compresses it. It then reserves
 * an upload slot, uploads the bytes, and tells the client to apply that file to the named provider
 * with the given ordering id. SetSecurityEntities refers to the file through the FileUploadInfo
 * obtained earlier, so it must run after UploadFile succeeds. HTTP failures are logged as errors
 * with the server's message; other failures are logged as a warning plus debug details. Either way
 * the error is recorded on the shared context and the done event is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using Aldevel.CloudPlatformClientBase;
using Aldevel.CloudPlatformClientBase.CloudObjects;
using Aldevel.CloudPlatformClientBase.CloudObjects.SecurityProviders;
using Aldevel.Framework.Compression;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;
using Aldevel.Framework.Utils.Rest;

namespace Aldevel.CloudPlatformClient.ThreadPool
{
	public class SetSecurityEntitySetThreadHandler : IThreadHandler
	{
		private readonly ICloudPlatformClient m_CloudPlatformClient;
		private readonly SecurityEntitySet m_Entities;
		private readonly string m_SecurityProviderName;
		private readonly long m_OrderingId;
		private readonly ManualResetEvent m_DoneEvent;
		private readonly ThreadHandlerContext m_ThreadHandlerContext;
		/// <summary>
		/// Produces the string that GetEntitiesData encodes as UTF-8 before compression.
		/// </summary>
		private readonly ISerializer m_Serializer;
		private readonly ICompressedStreamHandler m_CompressedStreamHandler;
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// The public constructor supplies a new CompressedStreamHandler; the internal one accepts
		/// any handler, which is also checked for null.
		/// </summary>
		public SetSecurityEntitySetThreadHandler(ICloudPlatformClient p_CloudPlatformClient, SecurityEntitySet p_Entities,
			string p_SecurityProviderName, long p_OrderingId, ManualResetEvent p_DoneEvent,
			ThreadHandlerContext p_ThreadHandlerContext,
			ISerializer p_Serializer) : this(p_CloudPlatformClient, p_Entities, p_SecurityProviderName, p_OrderingId,
			p_DoneEvent, p_ThreadHandlerContext, p_Serializer, new CompressedStreamHandler())
		{
		}

		internal SetSecurityEntitySetThreadHandler(ICloudPlatformClient p_CloudPlatformClient, SecurityEntitySet p_Entities,
			string p_SecurityProviderName, long p_OrderingId, ManualResetEvent p_DoneEvent,
			ThreadHandlerContext p_ThreadHandlerContext,
			ISerializer p_Serializer, ICompressedStreamHandler p_CompressedStreamHandler)
		{
			Framework.CNL.Precondition.NotNull(p_CloudPlatformClient, () => p_CloudPlatformClient);
			Framework.CNL.Precondition.NotNull(p_Entities, () => p_Entities);
			Framework.CNL.Precondition.NotEmpty(p_SecurityProviderName, () => p_SecurityProviderName);
			Framework.CNL.Precondition.NotNull(p_DoneEvent, () => p_DoneEvent);
			Framework.CNL.Precondition.NotNull(p_ThreadHandlerContext, () => p_ThreadHandlerContext);
			Framework.CNL.Precondition.NotNull(p_Serializer, () => p_Serializer);
			Framework.CNL.Precondition.NotNull(p_CompressedStreamHandler, () => p_CompressedStreamHandler);
			m_CloudPlatformClient = p_CloudPlatformClient;
			m_Entities = p_Entities;
			m_SecurityProviderName = p_SecurityProviderName;
			m_OrderingId = p_OrderingId;
			m_DoneEvent = p_DoneEvent;
			m_ThreadHandlerContext = p_ThreadHandlerContext;
			m_Serializer = p_Serializer;
			m_CompressedStreamHandler = p_CompressedStreamHandler;
		}

		public void Process(object p_ThreadContext)
		{
			s_Logger.TraceEntering("Process");
			try
			{
				byte[] entitiesData =
					GetEntitiesData();
				byte[] compressedData = CompressData(entitiesData);
				// If any step from here onward throws, the later steps are skipped. For instance,
				// a failed upload means SetSecurityEntities is never called.
				FileUploadInfo fileUploadInfo = m_CloudPlatformClient.GetFileUploadInfo();
				LogEntitiySetInformation(fileUploadInfo, compressedData.Length);
				m_CloudPlatformClient.UploadFile(fileUploadInfo.UploadUri, compressedData);
				m_CloudPlatformClient.SetSecurityEntities(m_SecurityProviderName, fileUploadInfo, m_OrderingId);
			}
			catch (HttpClientException httpException)
			{
				// The recorded message includes the Message taken from the HTTP response body, so
				// the context carries the server's explanation.
				string errorMessage = string.Format("An error has occurred while trying to set a batch of security entities to the security provider '{0}'. Error: {1}",
					m_SecurityProviderName,
					httpException.GetResponseBodyObject().Message);
				s_Logger.Error(errorMessage, httpException);
				m_ThreadHandlerContext.SetException(errorMessage, httpException);
			}
			catch (Exception exception)
			{
				string errorMessage = string.Format("An error has occurred while trying to set a batch of security entities to the security provider '{0}'. Use Synchronize Sitecore Permissions to re-send the permissions.",
					m_SecurityProviderName);
				s_Logger.Warn(errorMessage);
				s_Logger.Debug(exception.Message, exception);
				m_ThreadHandlerContext.SetException(errorMessage, exception);
			}
			finally
			{
				// Set in finally so that the thread waiting on this batch resumes on both success
				// and failure.
				m_DoneEvent.Set();
			}
			s_Logger.TraceExiting("Process");
		}

		private byte[] GetEntitiesData()
		{
			string jsonData = m_Serializer.SerializeToString(m_Entities);

			return Encoding.UTF8.GetBytes(jsonData);
		}

		private byte[] CompressData(byte[] p_BinaryData)
		{
			s_Logger.TraceEntering("CompressData");
			byte[] data;
			// The MemoryStream reads the serialized bytes. ConvertToArray copies the compressed
			// output into data before both streams are disposed at the end of the using block.
			using (MemoryStream memoryStream = new MemoryStream(p_BinaryData))
			using (Stream stream = m_CompressedStreamHandler.CompressStream(memoryStream, CompressionMethod.Deflate))
			{
				data = stream.ConvertToArray();
			}
			s_Logger.TraceExiting("CompressData");
			return data;
		}

		private void LogEntitiySetInformation(FileUploadInfo p_FileUploadInfo, int p_DataSize)
		{
			// Mappings are reported as users and Members as roles. For example, 3 mappings, 2
			// members and 512 bytes give "... for 3 users and 2 roles (512 bytes)."
			LogInfo(string.Format("Uploading identity file {0} for {1} users and {2} roles ({3} bytes).", p_FileUploadInfo.FileId, m_Entities.Mappings.Count, m_Entities.Members.Count, p_DataSize));

			// The full name list is built only when debug logging is enabled, because it walks
			// every entity in both collections.
			if (s_Logger.IsDebugEnabled)
			{
				string usersData = JoinSecurityEntityNamesAndTypes(m_Entities.Mappings);
				string rolesData = JoinSecurityEntityNamesAndTypes(m_Entities.Members);
				string message = "Identity file " + p_FileUploadInfo.FileId + " content:\nUsers => [" + usersData + "]\nRoles => [" + rolesData + "]";
				s_Logger.Debug(LoggerUtilities.FormatPermissionsSynchronizationTaskMessage(m_SecurityProviderName, message));
			}
		}

		private void LogInfo(string p_Message)
		{
			s_Logger.Info(LoggerUtilities.FormatPermissionsSynchronizationTaskMessage(m_SecurityProviderName, p_Message));
		}

		private string JoinSecurityEntityNamesAndTypes(IEnumerable<ExpandedSecurityEntity> p_SecurityEntity)
		{
			// Two entities named a and b of type T give "{Name:a,Type:T},{Name:b,Type:T}". An
			// empty sequence gives an empty string, so the log shows "[]".
			return string.Join(",", p_SecurityEntity.Select(user => "{Name:" + user.Identity.Name + ",Type:" + user.Identity.Type + "}"));
		}
	}
}
