/*
 * Supplies the platform and product versions and a compatibility state for the diagnostic page.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Utils;

namespace Aldevel.SearchProvider.Applications.Admin
{
	public interface IVersionCompatibilityResolver
    {
		#region Properties
		
		/// <summary>
		/// AldevelDiagnosticPageInfo calls ToString on this property directly, so it must not be
		/// null; the Version members may be null and then show as "unknown".
		/// </summary>
		SitecoreVersion SitecoreVersion { get; }

		Version AldevelForSitecoreVersion { get; }

	    IEnumerable<Version> ExpectedSitecoreVersions { get; }

		Version LatestSupportedSitecoreVersion { get; }

	    DiagnosticState CompatibilityDiagnosticState
	    {
		    get;
	    }

	    #endregion
    }
}
