using System;
using System.Collections.Generic;
using Aldevel.Analytics;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Mvc.Models.Resolvers
{
  /// <summary>
  /// Fluent builder for the user context; each step returns the builder so the calls can be chained
  /// before Build.
  /// </summary>
  [Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
  public interface IUserContextBuilder
  {
    /// <summary>
    /// Steps named Try record their problems here instead of throwing, so the chain goes on and
    /// Build still returns whatever was gathered.
    /// </summary>
    List<string> Errors { get; }

    /// <summary>
    /// Adds the country to the current user context.
    /// </summary>
    /// <param name="p_Tracker">The Aldevel Analytics tracker to get the country from.</param>
    /// <param name="p_IsInPageEditor">Indicates if the current rendering mode is the page editor.</param>
    /// <returns>The builder that will be used to continue requesting UserContext information.</returns>
    IUserContextBuilder TryAddCountry(ITracker p_Tracker, bool p_IsInPageEditor);

    /// <summary>
    /// Gets the patterns for every <paramref name="p_AcceptedProfileNames" /> that can be found in the current session, and adds
    /// these patterns to the current user context.
    /// </summary>
    /// <param name="p_Tracker">The Aldevel Analytics tracker to check the current card patterns of.</param>
    /// <param name="p_AcceptedProfileNames">An enumerable of profile pattern names that should be added to the current user context.
    /// When left empty, no patterns are added.</param>
    /// <param name="p_IsInPageEditor">Indicates if the current rendering mode is the page editor.</param>
    /// <returns>The builder that will be used to continue requesting UserContext information.</returns>
    IUserContextBuilder TryAddPatternCards(ITracker p_Tracker, string[] p_AcceptedProfileNames, bool p_IsInPageEditor);

    /// <summary>
    /// Adds the <paramref name="p_IsAnonymous" /> state to the current user context.
    /// </summary>
    /// <param name="p_IsAnonymous">The state for the current user is anonymous.</param>
    /// <returns>The builder that will be used to continue requesting UserContext information.</returns>
    IUserContextBuilder AddIsAnonymous(bool p_IsAnonymous);

    /// <summary>
    /// Adds the contents of the dictionary to the current user context.
    /// </summary>
    /// <param name="p_Values">The dictionary to merge into the current user context.</param>
    /// <returns>The builder that will be used to continue requesting UserContext information.</returns>
    IUserContextBuilder AddValues(IDictionary<string, string> p_Values);

    /// <summary>
    /// Runs the UserContext pipeline to get more information related to the current user.
    /// </summary>
    /// <param name="p_SitecoreContext">A <see cref="ISitecoreContext" /> instance.</param>
    /// <returns>The builder that will be used to continue requesting UserContext information.</returns>
    IUserContextBuilder TryRunUserContextPipeline(ISitecoreContext p_SitecoreContext);

    /// <summary>
    /// Get the current device.
    /// </summary>
    /// <param name="p_CurrentDevice">The current rendering device.</param>
    /// <returns>The builder that will be used to continue requesting UserContext information.</returns>
    IUserContextBuilder AddDevice(string p_CurrentDevice);

    /// <summary>
    /// Builds the dictionary of user context information.
    /// </summary>
    /// <returns>A <see cref="IDictionary{TKey,TValue}" /> instance with all the information currently recorded.</returns>
    IDictionary<string, string> Build();
  }
}
