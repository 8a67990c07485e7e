/*
 * A registered page event: item id, data key, data and text are settable, while name and visit id
 * are read-only.
 */
using System;

namespace Aldevel.Analytics
{
    public interface IPageEvent
    {
        Guid ItemId { get; set; }

        string DataKey { get; set; }

        string Data { get; set; }

        string Text { get; set; }

        string Name { get; }

        Guid VisitId { get; }
    }
}
