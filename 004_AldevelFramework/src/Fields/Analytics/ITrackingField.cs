/*
 * Tracking field view holding a validity flag and its content profiles.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Fields.Analytics
{
    public interface ITrackingField
    {
        bool IsValid { get; }
        IEnumerable<IContentProfile> Profiles { get; }
    }
}
