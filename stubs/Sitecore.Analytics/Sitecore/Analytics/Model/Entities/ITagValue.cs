// Stand-in for the host's Sitecore.Analytics.Model.Entities.ITagValue: one value of a contact's tag.
using System;

namespace Sitecore.Analytics.Model.Entities
{
    public interface ITagValue
    {
        string Value { get; set; }

        DateTime DateTime { get; set; }

        int AcquaintanceId { get; set; }
    }
}
