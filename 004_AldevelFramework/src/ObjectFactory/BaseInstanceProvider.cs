using Aldevel.Framework.CNL;

namespace Aldevel.Framework.ObjectFactory
{
	/// <summary>
	/// Optimized instance provider that only deals with instances of a specific type.
	/// </summary>
	/// <typeparam name="T">The type of object to create instances of.</typeparam>
	public abstract class BaseInstanceProvider<T> where T : class
	{

		/// <summary>
		/// The <see cref="IObjectFactory" />.
		/// </summary>
		private readonly IObjectFactory m_ObjectFactory;

		/// <summary>
		/// Initializes a new instance of the <see cref="BaseInstanceProvider{T}" /> class.
		/// </summary>
		/// <param name="p_ObjectFactory">The <see cref="IObjectFactory" /> to use internally.</param>
		/// <param name="p_TypeHandler">The <see cref="ICreateInstanceTypeHandler{T}" /> to register for a value of type T into the
		/// <see cref="IObjectFactory" />.</param>
		/// <exception cref="System.ArgumentNullException">p_ObjectFactory or p_TypeHandler</exception>
		protected BaseInstanceProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<T> p_TypeHandler)
		{
			Precondition.NotNull(p_ObjectFactory, () => p_ObjectFactory);
			Precondition.NotNull(p_TypeHandler, () => p_TypeHandler);
			m_ObjectFactory = p_ObjectFactory;
			// Registering in the constructor means creating a provider sets the factory's handler
			// for T. With ObjectFactory this replaces any earlier handler for T.
			m_ObjectFactory.RegisterTypeHandler(p_TypeHandler);
		}

		/// <summary>
		/// Creates an instance of T using the registered <see cref="ICreateInstanceTypeHandler{T}" /> in the
		/// <see cref="IObjectFactory" />
		/// </summary>
		/// <param name="p_Arguments">The arguments taken by the constructor.</param>
		/// <returns></returns>
		public T CreateInstance(params object[] p_Arguments)
		{
			// The handler registered last for T in the shared factory is used, and it may not be
			// the one passed to this provider.
			return m_ObjectFactory.CreateInstance<T>(p_Arguments);
		}
	}
}
