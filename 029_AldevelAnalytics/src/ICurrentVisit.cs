/*
 * Read-only view of the current analytics visit: its id, profiles, country and the user's
 * position, which may lack coordinates.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Analytics
{
    public interface ICurrentVisit
    {
        IEnumerable<IProfile> Profiles { get; }

        Guid VisitId { get; }

        IUserPosition UserPosition { get; }

        string Country { get; }
    }
}
