/*
 * Hides parts of the Sitecore content editor according to the license. As a RenderContentEditor
 * pipeline processor, it holds a fixed list of RemoveActions, each pairing a license condition
 * with editor sections and per-section fields to strip. Process passes the editor's Sections to
 * each action in list order, so removals build up on the same collection. Feature checks ask the
 * license manager on every render, while the cloud-only check uses license information read once
 * at construction.
 */
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.Log;
using Aldevel.SearchProvider.Licensing.Utilities;
using JetBrains.Annotations;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Shell.Applications.ContentEditor.Pipelines.RenderContentEditor;
using Precondition = Aldevel.Framework.CNL.Precondition;

namespace Aldevel.SearchProvider.Licensing.Processors
{
	public sealed class AldevelRenderContentEditor
	{
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		[NotNull]
		private readonly ILicenseManager m_LicenseManager;

		[NotNull]
		private readonly IList<RemoveActions> m_RemoveActions;

		/// <summary>
		/// Defaults to the shared license manager from LicenseManagerSingleton.
		/// </summary>
		public AldevelRenderContentEditor()
			: this(LicenseManagerSingleton.LicenseManager)
		{
		}

		public AldevelRenderContentEditor([NotNull] ILicenseManager p_LicenseManager)
		{
			Precondition.NotNull(p_LicenseManager, () => p_LicenseManager);

			m_LicenseManager = p_LicenseManager;
			// License details are read only when the license is valid and are kept for the life of
			// this instance. With an invalid license this stays null, so every cloud-only
			// condition below is false.
			License license = p_LicenseManager.IsLicenseValid() 
				? p_LicenseManager.GetLicenseInformation() 
				: null;

			// Order matters: when ExternalContent is disabled, its two sections are gone before
			// the cloud-only actions look for them, so those field removals find no section and do
			// nothing.
			m_RemoveActions = new[]
			{
				new RemoveActions(() => IsFeatureDisabled(LicenseFeature.ExternalContent))
				{
					SectionsToRemove =
					{
						"{1BBC7296-C7A4-423B-BE05-F695F3F6FE8E}",
						"{06FD8CDB-E4BE-4A53-A9BC-6D7568EF9C7A}"
					}
				},

				 new RemoveActions(() => IsFeatureDisabled(LicenseFeature.RuleEditor))
				{
					SectionsToRemove =
					{
						"{4F0720DE-BC64-4199-844E-085871A68DE9}"
					},
					FieldsToRemove =
					{
						new RemoveFieldsAction("{555DEF25-D7D3-4460-8912-5C6815AA1B39}",
							"{140DD23C-6337-4723-A87E-BE5A1CFC8F53}",
							"{1EAABFEA-6010-41D2-8F6C-BE5C32AEE663}"),
						new RemoveFieldsAction("{A5BFE27C-4C20-4B60-8DA2-4C79B63B3E95}",
							"{55338B23-D40F-42C5-8937-FAC155DACBFE}"),
						new RemoveFieldsAction("{D3642011-EB56-49E6-BE7D-F470499613F6}",
							"{4EAA4851-DDE1-47A5-A13D-B433533FF78A}")
					}
				},

				new RemoveActions(() => IsCloudOnlyLicense(license))
				{
					FieldsToRemove =
					{
						new RemoveFieldsAction("{1BBC7296-C7A4-423B-BE05-F695F3F6FE8E}",
							"{58A29B69-C95E-446F-8829-104C46117B70}"),
					}
				},

				new RemoveActions(() => IsCloudOnlyLicense(license))
				{
					FieldsToRemove =
					{
						new RemoveFieldsAction("{06FD8CDB-E4BE-4A53-A9BC-6D7568EF9C7A}",
							"{AD780629-EA39-4EA3-BFEE-F98637B5F737}"),
					}
				},

				new RemoveActions(() => IsCloudOnlyLicense(license))
				{
					FieldsToRemove =
					{
						new RemoveFieldsAction("{FF4B0C95-088D-40E4-B9DA-DB4E28A7DB97}",
							"{0E26EFC5-CA6B-478D-893B-AD8FB3BABF16}"),
					}
				},

				new RemoveActions(() => IsFeatureDisabled(LicenseFeature.ContentPersonalization))
				{
					SectionsToRemove =
					{
						"{A5BFE27C-4C20-4B60-8DA2-4C79B63B3E95}"
					},
					FieldsToRemove =
					{
						new RemoveFieldsAction("{555DEF25-D7D3-4460-8912-5C6815AA1B39}",
							"{BE82A28A-A326-46F3-90FC-7F54FB8C385C}"),
						new RemoveFieldsAction("{A5BFE27C-4C20-4B60-8DA2-4C79B63B3E95}",
							"{ECBDA518-938A-46F5-BCF4-D6938149603B}"),
					}
				},

				new RemoveActions(() => IsFeatureDisabled(LicenseFeature.Analytics))
				{
					FieldsToRemove =
					{
						new RemoveFieldsAction("{6427C86C-C265-4756-A333-DCB80BB79966}",
							"{2F5EF5F2-5B9A-4CE3-9596-3D7654203648}",
							"{EE9D7657-A183-470A-A92E-6D59DCCA61BB}"
							),
					}
				}
			};
		}

		#region Processor

		/// <summary>
		/// Each action whose condition is false leaves the sections untouched.
		/// </summary>
		public void Process([NotNull] RenderContentEditorArgs p_Args)
		{
			s_Logger.TraceEntering("Process");
			Precondition.NotNull(p_Args, () => p_Args);

			m_RemoveActions.ForEach(action => action.Process(p_Args.Sections));

			s_Logger.TraceExiting("Process");
		}

		#endregion

		/// <summary>
		/// Null, meaning no valid license at construction, counts as not cloud-only.
		/// </summary>
		private bool IsCloudOnlyLicense([CanBeNull] License p_License)
		{
			return p_License != null && p_License.IsCloudOnlyLicense;
		}

		#region Utilities

		/// <summary>
		/// Asks the manager on every call rather than caching, unlike the license captured in the
		/// constructor.
		/// </summary>
		private bool IsFeatureDisabled(LicenseFeature p_LicenseFeature)
		{
			return !m_LicenseManager.IsFeatureEnabled(p_LicenseFeature);
		}

		#endregion
	}
}
