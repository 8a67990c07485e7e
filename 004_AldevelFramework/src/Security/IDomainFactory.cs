/*
 * Finds security domains by name, extracts a domain name from an account name, and lists all
 * domains or only their names.
 */
using System.Collections.Generic;

namespace Aldevel.Framework.Security
{
  public interface IDomainFactory
  {
    bool DomainExists(string p_DomainName);

    string ExtractDomainName(string p_AccountName);

    IDomain GetDomain(string p_DomainName);

    string GetDomainEveryoneRoleName(string p_DomainName);

    IEnumerable<string> GetDomainNames();

    IEnumerable<IDomain> GetDomains();
  }
}
