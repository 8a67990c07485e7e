using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects.Organizations
{
	/// <summary>
	/// Represents the response of a resume organization call.
	/// </summary>
	public class ResumeOrganizationResponse : AbstractCloudObject
	{
		/// <summary>
		/// Defines the property name for the value.
		/// </summary>
		public const string VALUE_PARAMETER_NAME = "value";

		/// <summary>
		/// The state of the organization.
		/// </summary>
		public bool Value
		{
			// The default is true, so a response that lacks this key reads the same as one that
			// holds true.
			get { return GetProperty(VALUE_PARAMETER_NAME, true); }
			set { SetProperty(VALUE_PARAMETER_NAME, value); }
		}
	}
}
