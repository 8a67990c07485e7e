/*
 * Gets Sitecore's IContentSearchConfigurationSettings from the object locator behind
 * ContentSearchManager.Locator, which it reads by reflection so that a non-public static property
 * can be reached. CreateInstance does the lookup on every call. GetInstance returns one lazily
 * created result that every caller shares.
 */
using System;
using System.Reflection;
using Sitecore.ContentSearch.Utilities;
using Sitecore.ContentSearch;

namespace Aldevel.Framework.ContentSearch
{
	/// <summary>
	/// Factory responsible for creating and controlling the lifetime of a <see cref="Sitecore.ContentSearch.Utilities.IContentSearchConfigurationSettings" />.
	/// </summary>
    [Obsolete("Use \"Aldevel.Framework.ContentSearch.AldevelContentSearchConfigurationSettingsProvider\" instead.", false)]
    public class ContentSearchConfigurationSettingsFactory
    {
		/// <summary>
		/// Creates an instance of <see cref="IContentSearchConfigurationSettings" /> using the 
		/// <see cref="Sitecore.ContentSearch.Abstractions.IObjectLocator" /> obtained from the property
		/// <see cref="ContentSearchManager.Locator" />.
		/// </summary>
		/// <returns>Instance of <see cref="Sitecore.ContentSearch.Utilities.IContentSearchConfigurationSettings" />.</returns>
        public IContentSearchConfigurationSettings CreateInstance()
        {
			// Static, public and non-public flags are combined so the property is found whatever
			// its accessibility. A null result means there is no such static property.
			PropertyInfo locatorPropertyInfo = typeof(ContentSearchManager).GetProperty("Locator", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty);
			if (locatorPropertyInfo == null)
			{
				throw new InvalidOperationException(String.Format("The property \"Locator\" cannot be found for type \"{0}\".", typeof(ContentSearchManager).FullName));
			}

			// Passing true returns the getter even when it is non-public.
			MethodInfo getMethodInfo = locatorPropertyInfo.GetGetMethod(true);
			if (getMethodInfo == null)
			{
				throw new InvalidOperationException(String.Format("Unable to retrieve the get accessor on the \"Locator\" property of type \"{0}\".", typeof(ContentSearchManager).FullName));
			}

			// The target is null because the property is static. The as cast turns a result of
			// another type into null, which the check below rejects in the same way as a null
			// locator.
			var locator = (getMethodInfo.Invoke(null, new object[0])) as Sitecore.ContentSearch.Abstractions.IObjectLocator;
			if (locator == null)
			{
				throw new ArgumentNullException("ContentSearchManager.Locator");
			}

			return locator.GetInstance<IContentSearchConfigurationSettings>();
        }

		/// <summary>
		/// With its default mode, Lazy runs the factory only once even when several threads read it
		/// first at the same time. An exception thrown by CreateInstance is cached and rethrown on
		/// later reads.
		/// </summary>
		private static readonly Lazy<IContentSearchConfigurationSettings> s_Singleton = new Lazy<IContentSearchConfigurationSettings>(() => new ContentSearchConfigurationSettingsFactory().CreateInstance());

		public static IContentSearchConfigurationSettings GetInstance()
		{
			return s_Singleton.Value;
		}
    }
}
