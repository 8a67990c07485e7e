/*
 * Describes a search context by its client session to the index, its provider index, its security
 * options and its settable search context options. The interface is marked Obsolete.
 */
namespace Aldevel.SearchProvider
{
	using System;
	using Aldevel.Framework.Connection;
	using Sitecore.ContentSearch.Security;

	[Obsolete("This interface will be removed in version 5 of Aldevel for Sitecore.")]
	public interface IAldevelSearchContext
	{
		IClientSessionWrapper AldevelIndexConnection { get; }
		IProviderIndexBase ProviderIndex { get; }
		SearchSecurityOptions SecurityOptions { get; }
		AldevelSearchContextOptions SearchContextOptions { get; set; }
	}
}
