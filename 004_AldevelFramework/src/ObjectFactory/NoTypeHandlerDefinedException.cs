using System;

namespace Aldevel.Framework.ObjectFactory
{
	/// <summary>
	/// Exception thrown when no object handler were found when creating a new instance from <see cref="IObjectFactory" />.
	/// </summary>
	/// <seealso cref="Exception" />
	public class NoTypeHandlerDefinedException : Exception
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NoTypeHandlerDefinedException"/> class.
		/// </summary>
		/// <param name="p_ExpectedType">Type of the expected.</param>
		public NoTypeHandlerDefinedException(Type p_ExpectedType)
			: base(String.Format("No type handler found for type \"{0}\".", p_ExpectedType.FullName))
		{
		}
	}
}
