using System;
using System.Collections.Generic;
using Aldevel.Framework.Fields;
using Aldevel.UI.Core.State;

namespace Aldevel.UI.Core.Analytics
{
    /// <summary>
    /// Provide a facade that manages retrieval of tracking system (such as Aldevel Analytics).
    /// </summary>
    public interface ITrackerFacade
    {
        /// <summary>
        /// Generate the automatic boosting expressions for the current profile(s).
        /// </summary>
        /// <param name="p_FieldNameTranslator">Aldevel to Sitecore fields translator.</param>
        /// <param name="p_Profiles">All profiles that need to be used for boosting.</param>
        /// <returns>The domains on which to triggers the boost.</returns>
        /// <exception cref="T:System.ArgumentNullException">Any parameter is null.</exception>
        IEnumerable<string> GenerateAutomaticBoostingExpressions(IFieldNameTranslator p_FieldNameTranslator, IEnumerable<ProfileState> p_Profiles);

        /// <summary>
        /// Gets the queries executed by current visit.
        /// </summary>
        /// <returns>The recent queries.</returns>
        IEnumerable<string> GetCurrentVisitSearchQueries();
    }
}
