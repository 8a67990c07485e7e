// Stand-in for the host's Sitecore.Analytics.Model.Entities.IContactPersonalInfo: a contact's name.
using System;

namespace Sitecore.Analytics.Model.Entities
{
    public interface IContactPersonalInfo
    {
        string FirstName { get; set; }

        string Surname { get; set; }
    }
}
