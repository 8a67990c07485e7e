using System.Collections.Generic;
using Aldevel.Framework.Serialization;

namespace Aldevel.CloudPlatformClientBase.CloudObjects
{
	/// <summary>
	/// The content permissions of the license of an organization.
	/// </summary>
	public class LicenseContentLimits : AbstractCloudObject
	{
		/// <summary>
		/// A parameter that gets the number of security providers of the license of the organization.
		/// </summary>
		public const string SECURITY_PROVIDERS_LIMIT_PARAMETER_NAME = "numberOfSecurityProvidersLimit";

		/// <summary>
		/// Gets or sets the max number of security providers allowed for the organization.
		/// </summary>
		public long NumberOfSecurityProvidersLimit
		{
			get
			{
				// A missing entry reads as 0, which cannot be told apart from an explicit limit of
				// zero.
				return GetProperty(SECURITY_PROVIDERS_LIMIT_PARAMETER_NAME, 0L);
			}
			set
			{
				SetProperty(SECURITY_PROVIDERS_LIMIT_PARAMETER_NAME, value);
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseContentLimits"/> class, using the default dictionary provider.
		/// </summary>
		/// <remarks>Derived classes must make sure that a public serialization constructur with the <see cref="P:AbstractCloudObject.UnderlyingObject" /> parameter exists.</remarks>
		public LicenseContentLimits() : base() { }

		/// <summary>
		/// Initializes a new instance of the <see cref="LicenseContentLimits"/> class using the specified object.
		/// </summary>
		/// <remarks>Derived classes must make sure that a public serialization constructur with the <see cref="P:AbstractCloudObject.UnderlyingObject" /> parameter exists.</remarks>
		/// <param name="p_Dictionary">Dictionary used as storage for cloud entities. Cannot be <see langword="null" />.</param>
		public LicenseContentLimits(Dictionary<string, object> p_Dictionary) : base(p_Dictionary) { }
	}
}
