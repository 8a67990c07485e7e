/*
 * Exposes the framework EventManagerWrapper in this namespace as an IEventManager, without adding
 * any members.
 */
using Aldevel.Framework.Events;

namespace Aldevel.SearchProvider.Events
{
	public class EventManagerWrapper : Framework.Events.EventManagerWrapper, IEventManager
	{
	}
}
