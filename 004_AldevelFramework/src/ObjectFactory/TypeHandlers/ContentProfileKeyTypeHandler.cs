using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Fields.Analytics;
using Aldevel.Framework.Utils;
using Sitecore.Analytics.Data;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
	/// <summary>
	/// The handler to create analytics object.
	/// </summary>
	/// <seealso cref="BaseCreateInstanceTypeHandler{T}" />
	public class ContentProfileKeyTypeHandler : BaseCreateInstanceTypeHandler<IContentProfileKey>
	{

		/// <summary>
		/// Initializes a new instance of the <see cref="ContentProfileKeyTypeHandler"/> class.
		/// </summary>
		public ContentProfileKeyTypeHandler() : this(new AldevelReflectionFactory())
		{
		}

		internal ContentProfileKeyTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
			: base(p_ReflectionFactory)
		{

		}

		/// <summary>
		/// Creates an instance of the type.
		/// This method is called by the <see cref="ObjectFactory" />/
		/// </summary>
		/// <param name="p_SitecoreFeaturesResolver">The sitecore features resolver.</param>
		/// <param name="p_Arguments">The arguments.</param>
		/// <returns>
		/// An instance of <see cref="ContentProfileKeyWrapper" />.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">p_Arguments</exception>
		public override IContentProfileKey CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
		{
			Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
			// The fallback reads the first argument, so an empty array is rejected before any
			// creation is tried.
			Precondition.NotEmpty(p_Arguments, () => p_Arguments);
			// A version-specific wrapper is looked up by assembly-qualified name. The string must
			// match the type and assembly exactly, and a null result falls back below.
			IContentProfileKey result = CreateSpecificTypeInstance("Aldevel.Framework.Fields.Analytics.ContentProfileKeyWrapper, Aldevel.Framework.Specific", p_Arguments);
			// Only the first argument reaches the fallback wrapper. The as cast passes null to it,
			// rather than throwing, when that argument is not ContentProfileKeyData.
			return result ?? new ContentProfileKeyWrapper(p_Arguments.First() as ContentProfileKeyData);
		}
	}

	/// <summary>
	/// The handler to create analytics object.
	/// </summary>
	/// <seealso cref="BaseCreateInstanceTypeHandler{T}" />
	public class ContentProfileTypeHandler : BaseCreateInstanceTypeHandler<IContentProfile>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ContentProfileTypeHandler"/> class.
		/// </summary>
		public ContentProfileTypeHandler() : this(new AldevelReflectionFactory())
		{
		}

		internal ContentProfileTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
			: base(p_ReflectionFactory)
		{

		}

		/// <summary>
		/// Creates an instance of the type.
		/// This method is called by the <see cref="ObjectFactory" />/
		/// </summary>
		/// <param name="p_SitecoreFeaturesResolver">The sitecore features resolver.</param>
		/// <param name="p_Arguments">The arguments.</param>
		/// <returns>
		/// An instance of <see cref="ContentProfile" />.
		/// </returns>
		/// <exception cref="System.ArgumentNullException">p_Arguments</exception>
		public override IContentProfile CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
		{
			Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
			Precondition.NotEmpty(p_Arguments, () => p_Arguments);

			// This uses the same scheme as the key handler: the specific wrapper is tried first by
			// name.
			var result = CreateSpecificTypeInstance("Aldevel.Framework.Fields.Analytics.ContentProfileWrapper, Aldevel.Framework.Specific", p_Arguments);

			// A first argument that is not a ContentProfile reaches the wrapper as null.
			return result ?? new ContentProfileWrapper(p_Arguments.First() as ContentProfile);
		}
	}
}
