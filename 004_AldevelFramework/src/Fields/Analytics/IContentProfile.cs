/*
 * An analytics content profile with keys and profile card IDs and names; HasProfileCard and
 * GetProfileCardId concern a single card, while the GetAll methods cover every card.
 */
using System;
using System.Collections.Generic;

namespace Aldevel.Framework.Fields.Analytics
{
    public interface IContentProfile : IAnalyticsContentData
    {
        bool HasProfileCard { get; }
        IEnumerable<IContentProfileKey> Keys { get; }
        Guid GetProfileCardId();
        IEnumerable<string> GetAllProfileCardNames();
        IEnumerable<Guid> GetAllProfileCardIds();
    }
}
