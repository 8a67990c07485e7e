/*
 * Abstraction over the analytics tracker; SqlEventTracker checks IsActive before each
 * RegisterPageEvent and catches PageEventDefinitionNotFoundException from it.
 */
using System.Collections.Generic;
using Sitecore.Analytics.Data;

namespace Aldevel.Analytics
{
    public interface ITracker
    {
        ICurrentVisit CurrentVisit { get; }

        bool IsActive { get; set; }

        IEnumerable<IPageEvent> PageEvents { get; }

        IProfile GetProfile(string p_ProfileName);

        IPageEvent RegisterPageEvent(PageEventData p_Data);
    }
}
