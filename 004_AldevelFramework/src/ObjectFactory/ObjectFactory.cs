using System;
using System.Collections.Generic;
using System.Reflection;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Log;

namespace Aldevel.Framework.ObjectFactory
{
	/// <summary>
	/// Factory used to create object (singleton or not), depending on their registered handler.
	/// 
	/// A new implementation will be required by clients using Spark or any other IoC.
	/// </summary>
	/// <seealso cref="IObjectFactory" />
	public class ObjectFactory : IObjectFactory
	{
		/// <summary>
		/// The logger.
		/// </summary>
		private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		/// <summary>
		/// The current object factory.
		/// </summary>
		private static IObjectFactory s_CurrentObjectFactory;
		/// <summary>
		/// The locker.
		/// </summary>
		private static readonly object s_Lock = new Object();

		/// <summary>
		/// Gets the current object factory.
		/// </summary>
		/// <value>
		/// The current.
		/// </value>
		public static IObjectFactory Current { get { return EnsureStaticObjectFactory(); } }

		/// <summary>
		/// The known types handler and their implementation.
		/// </summary>
		private readonly IDictionary<Type, ICreateInstanceTypeHandler> m_TypeHandlers;

		/// <summary>
		/// The sitecore features.
		/// </summary>
		private readonly ISitecoreFeaturesResolver m_SitecoreFeatures;

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectFactory" /> class.
		/// </summary>
		public ObjectFactory() :
			this(new SitecoreFeaturesResolver())
		{
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ObjectFactory" /> class.
		/// </summary>
		/// <param name="p_SitecoreFeatures">The sitecore features.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="p_SitecoreFeatures" /> is a null reference.</exception>
		/// <remarks>
		/// This is mainly used for testing purpose when the object was initialize with the static current method, some static methods will fail.
		/// </remarks>
		public ObjectFactory(ISitecoreFeaturesResolver p_SitecoreFeatures)
		{
			Precondition.NotNull(p_SitecoreFeatures, () => p_SitecoreFeatures);
			m_SitecoreFeatures = p_SitecoreFeatures;
			// Handlers belong to this instance. A new factory has none, so every CreateInstance
			// call throws until types are registered.
			m_TypeHandlers = new Dictionary<Type, ICreateInstanceTypeHandler>();
		}

		/// <summary>
		/// Create a new instance of the specified class, or singleton depending on the handler.
		/// </summary>
		/// <typeparam name="T">The object type to create.</typeparam>
		/// <param name="p_Arguments">The arguments passed to the constructor.</param>
		/// <returns>
		/// The created object.
		/// </returns>
		public T CreateInstance<T>(params object[] p_Arguments) where T : class
		{
			// T is a reference type, so this is null, and it is returned when the handler yields
			// nothing of type T.
			var result = default(T);
			var typeToCreate = typeof(T);

			// Lookup is by exact type, so a handler for an interface does not serve requests for a
			// class implementing it.
			ICreateInstanceTypeHandler createInstanceTypeHandler;
			bool found;
			lock (m_TypeHandlers)
			{
				found = m_TypeHandlers.TryGetValue(typeToCreate, out createInstanceTypeHandler);
			}
			if (found)
			{
				if (createInstanceTypeHandler != null)
				{
					// The handler decides whether this is a new object or a shared one. The as
					// cast gives null rather than throwing when the result is not a T.
					result = createInstanceTypeHandler.CreateObjectInstance(m_SitecoreFeatures, p_Arguments) as T;
				}
			}
			else
			{
				throw new NoTypeHandlerDefinedException(typeToCreate);
			}

			return result;
		}

		/// <summary>
		/// Registers a type handler. For example: <see cref="ContentProfileKeyTypeHandler" />, <see cref="ContentProfileTypeHandler" />, <see
		/// cref="UrlParamsCollectionTypeHandler" />, <see
		/// cref="RequestStateTypeHandler" />,
		/// <see cref="PageContextProviderTypeHandler" />, <see cref="SitecoreContextResolverTypeHandler" />,
		/// <see cref="QueryWorkerTypeHandler" />,
		/// <see cref="DatabaseTypeHandler" />, <see cref="LoggerTypeHandler" />, <see cref="LogUserManagerTypeHandler" />, <see
		/// cref="SiteWorkerTypeHandler" />,
		/// <see cref="QueryLanguageParsingStatusTypeHandler" />, <see cref="MemoryStorageHandlerTypeHandler" />, <see
		/// cref="DefaultStorageHandlerTypeHandler" />, <see
		/// cref="ModelServiceGetHandlerTypeHandler" />, <see cref="ModelServicePostHandlerTypeHandler" />,
		/// <see cref="QueryBuilderTypeHandler" />.
		/// </summary>
		/// <typeparam name="T">The type of the expected type to return when creating an instance.</typeparam>
		/// <param name="p_TypeHandler">The type handler.</param>
		/// <exception cref="System.ArgumentNullException">Argument <paramref name="p_TypeHandler" /> is a null reference.</exception>
		public void RegisterTypeHandler<T>(ICreateInstanceTypeHandler<T> p_TypeHandler) where T : class
		{
			Precondition.NotNull(p_TypeHandler, () => p_TypeHandler);
			// The indexer overwrites, so registering twice for the same T keeps the last handler
			// without error.
			lock (m_TypeHandlers)
			{
				m_TypeHandlers[typeof(T)] = p_TypeHandler;
			}
		}

		/// <summary>
		/// Ensures the static object factory is not null.
		/// </summary>
		/// <returns>The static object factory.</returns>
		private static IObjectFactory EnsureStaticObjectFactory()
		{
			// The outer check skips the lock once the factory exists, and the inner check stops
			// two threads that both saw null from each creating one.
			if (s_CurrentObjectFactory == null)
			{
				lock (s_Lock)
				{
					if (s_CurrentObjectFactory == null)
					{
						// The shared factory starts with no handlers, so they must be registered
						// on Current before it can create anything.
						s_CurrentObjectFactory = new ObjectFactory();
					}
				}
			}
			return s_CurrentObjectFactory;
		}
	}
}
