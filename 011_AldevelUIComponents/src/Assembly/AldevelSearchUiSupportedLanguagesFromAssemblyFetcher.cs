/*
 * Reads the list of supported UI languages from a custom attribute on the assembly that contains
 * this code, and serves it through a one-method interface. A static Lazy defers the reflection
 * until GetSupportedLanguages is first called, then keeps the result for the life of the process,
 * shared by every instance.
 */
using Aldevel.Framework.Collections;
using Aldevel.Framework.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.UI.Components.Assembly
{
  public interface IAldevelSearchUiSupportedLanguagesFetcher
  {
    #region Methods

    IList<string> GetSupportedLanguages();

    #endregion Methods
  }

  public class AldevelSearchUiSupportedLanguagesFromAssemblyFetcher : IAldevelSearchUiSupportedLanguagesFetcher
  {
    ///////////////////////////////////////////////////////////////////////////
    // Variables
    ///////////////////////////////////////////////////////////////////////////

    private static readonly Lazy<IList<string>> s_AldevelSearchUiSupportedLanguages;

    ///////////////////////////////////////////////////////////////////////////
    // Class Constructor
    ///////////////////////////////////////////////////////////////////////////

    public AldevelSearchUiSupportedLanguagesFromAssemblyFetcher()
    {
    }

    static AldevelSearchUiSupportedLanguagesFromAssemblyFetcher()
    {
      // Lazy in its default mode is thread-safe, so concurrent first calls still run this lookup
      // only once.
      s_AldevelSearchUiSupportedLanguages = new Lazy<IList<string>>(() =>
      {
        var aldevelSearchUiSerializationAttribute =
          new AssemblyWrapper(System.Reflection.Assembly.GetExecutingAssembly())
            .GetCustomAttributes(typeof (AldevelSearchUiSupportedLanguagesAttribute))
            .Cast<AldevelSearchUiSupportedLanguagesAttribute>()
            .FirstOrDefault();

        // With no attribute present an empty list is returned instead of null, so callers can
        // iterate without a null check.
        return aldevelSearchUiSerializationAttribute == null
          ? new List<string>()
          : aldevelSearchUiSerializationAttribute.AldevelSearchUiSupportedLanguages;
      });
    }

    ///////////////////////////////////////////////////////////////////////////
    // Methods
    ///////////////////////////////////////////////////////////////////////////

    public IList<string> GetSupportedLanguages()
    {
      // Every call on every instance gets the same list object, so a change one caller makes to it
      // is seen by all later callers.
      return s_AldevelSearchUiSupportedLanguages.Value;
    }
  }
}
