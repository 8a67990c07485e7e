/*
 * Fluent contract for assembling a string dictionary of user context: each Add call and the
 * pipeline call return the builder, and Build returns the resulting dictionary.
 */
using System.Collections.Generic;
using Aldevel.Analytics;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.FieldReaders
{
  public interface IUserContextBuilder
  {
    #region Methods

    IUserContextBuilder AddDevice(string p_CurrentDevice);
    IUserContextBuilder AddIsAnonymous(bool p_IsAnonymous);
    IUserContextBuilder AddValues(IDictionary<string, string> p_Values);
    IDictionary<string, string> Build();
    IUserContextBuilder AddCountry(ITracker p_Tracker, bool p_IsInPageEditor);
    /// <summary>
    /// Takes the tracker, the profile names to accept and whether the page editor is active.
    /// </summary>
    IUserContextBuilder AddPatternCards(ITracker p_Tracker, string[] p_AcceptedProfileNames, bool p_IsInPageEditor);
    IUserContextBuilder RunUserContextPipeline(ISitecoreContext p_SitecoreContext);

    #endregion Methods
  }

  /// <summary>
  /// Factory contract for obtaining an IUserContextBuilder.
  /// </summary>
  public interface IUserContextBuilderFactory
  {
    #region Methods

    IUserContextBuilder CreateUserContextBuilder();

    #endregion Methods
  }
}
