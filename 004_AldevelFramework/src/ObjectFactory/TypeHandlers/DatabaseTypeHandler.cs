using System.Linq;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Utils;
using Sitecore.Data;

namespace Aldevel.Framework.ObjectFactory.TypeHandlers
{
	/// <summary>
	/// The handler to create database wrapper object.
	/// </summary>
	/// <seealso cref="BaseCreateInstanceTypeHandler{T}" />
	public class DatabaseTypeHandler : BaseCreateInstanceTypeHandler<IDatabaseWrapper>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DatabaseTypeHandler"/> class.
		/// </summary>
		public DatabaseTypeHandler() : this(new AldevelReflectionFactory())
		{
		}

		internal DatabaseTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
			: base(p_ReflectionFactory)
		{

		}

		/// <summary>
		/// Creates an instance of the type.
		/// This method is called by the <see cref="ObjectFactory"/>
		/// </summary>
		/// <param name="p_SitecoreFeaturesResolver">The sitecore features resolver.</param>
		/// <param name="p_Arguments">The arguments.</param>
		/// <returns>
		/// An instance of <see cref="DatabaseWrapper"/>.
		/// </returns>
		public override IDatabaseWrapper CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, object[] p_Arguments)
		{
			Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
			// Arguments are not checked here. If the specific wrapper yields null, an empty array
			// makes First throw InvalidOperationException, and a null one throws
			// ArgumentNullException.
			IDatabaseWrapper result = CreateSpecificTypeInstance("Aldevel.Framework.Databases.DatabaseWrapper, Aldevel.Framework.Specific", p_Arguments);
			// A first argument that is not a Database is passed to the wrapper as null.
			return result ?? new DatabaseWrapper(p_Arguments.First() as Database);
		}
	}
}
