using Aldevel.Framework.CNL;
using Aldevel.Framework.ObjectFactory;
using Aldevel.Framework.ObjectFactory.TypeHandlers;

namespace Aldevel.Framework.Utils
{
    /// <summary>
    /// Provides the current <see cref="IUrlUtilities"/> implementation.
    /// </summary>
    public class UrlUtilitiesProvider : BaseInstanceProvider<IUrlUtilities>
    {
        #region Public Methods

        /// <summary>
        /// Provides an type implementing <see cref="IUrlUtilities"/>
        /// </summary>
        /// <returns></returns>
        public static IUrlUtilities GetInstance()
        {
            // Resolves through whichever provider is current, so a replacement set through
            // SetCurrentInstance takes effect on the next call.
            return s_Current.CreateInstance();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UrlUtilitiesProvider"/> class and
        /// initialized the default object factory handler.
        /// </summary>
        static UrlUtilitiesProvider()
        {
            // The static constructor runs once, before the first use of the class, so s_Current is
            // never null when GetInstance runs.
            s_Current = new UrlUtilitiesProvider(ObjectFactory.ObjectFactory.Current, new UrlUtilitiesTypeHandler());
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UrlUtilitiesProvider"/> class.
        /// </summary>
        /// <param name="p_ObjectFactory">The object factory to call to instantiate the object via <see cref="ITypeHandler{T}" />.</param>
        /// <param name="p_TypeHandler">The type handler used to instantiate the object.</param>
        public UrlUtilitiesProvider(IObjectFactory p_ObjectFactory, ICreateInstanceTypeHandler<IUrlUtilities> p_TypeHandler)
            : base(p_ObjectFactory, p_TypeHandler)
        {
        }

        #endregion

        #region Internal Methods

        /// <summary>
        /// Replace the static object in the <see cref="UrlUtilitiesProvider"/> class.
        /// </summary>
        internal static void SetCurrentInstance(UrlUtilitiesProvider p_Instance)
        {
            p_Instance.NotNull(() => p_Instance);
            // This affects every later caller in the process; null is rejected so GetInstance
            // cannot fail on a null provider.
            s_Current = p_Instance;
        }

        #endregion

        #region Fields

        /// <summary>
        /// The instance object.
        /// </summary>
        private static UrlUtilitiesProvider s_Current;

        #endregion

    }
}
