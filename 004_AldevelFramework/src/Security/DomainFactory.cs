using Aldevel.Framework.CNL;
using Sitecore.Security.Domains;
using Sitecore.SecurityModel;
using System.Collections.Generic;
using System.Linq;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet d'instancier des objets Domain.
    /// </summary>
    public class DomainFactory : IDomainFactory
    {
        /// <summary>
        /// Retourne un bool déterminant si un domaine existe.
        /// </summary>
        /// <param name="p_DomainName">Nom du domaine.</param>
        /// <returns>Domaine.</returns>
        public bool DomainExists(string p_DomainName)
        {
            return DomainManager.DomainExists(p_DomainName);
        }
        /// <summary>
        /// Extrait le nom de domaine d'un nom de compte.
        /// </summary>
        /// <param name="p_AccountName">Le nom de compte.</param>
        /// <returns>Le nom de domaine.</returns>
        public string ExtractDomainName(string p_AccountName)
        {
            return Domain.ExtractDomainName(p_AccountName);
        }
        /// <summary>
        /// Retourne un domaine à partir de son nom.
        /// </summary>
        /// <param name="p_DomainName">Nom du domaine.</param>
        /// <returns>Domaine.</returns>
        public IDomain GetDomain(string p_DomainName)
        {
            // An empty name is rejected before the lookup, so callers get an argument error
            // instead of a null result.
            Precondition.NotEmpty(p_DomainName, () => () => p_DomainName);

            Domain domain = DomainManager.GetDomain(p_DomainName);

            // Returns null when the domain is unknown, so callers must check before use.
            return domain != null ? new DomainWrapper(domain) : null;
        }
        /// <summary>
        /// Retourne le nom du rôle "Everyone" pour un domaine donné.
        /// </summary>
        /// <param name="p_DomainName">Nom du domaine.</param>
        /// <returns>Nom du rôle "Everyone".</returns>
        public string GetDomainEveryoneRoleName(string p_DomainName)
        {
            Domain domain = DomainManager.GetDomain(p_DomainName);

            // For an unknown domain, the name is built by convention. For example, "extranet"
            // gives "extranet\Everyone". No lookup confirms that this role exists.
            return domain != null ? domain.EveryoneRoleName : string.Format("{0}\\{1}", p_DomainName, "Everyone");
        }
        /// <summary>
        /// Retourne une énumération de noms de domaines.
        /// </summary>
        /// <returns>Énumération de noms de domaines.</returns>
        public IEnumerable<string> GetDomainNames()
        {
            return DomainManager.GetDomainNames();
        }
        /// <summary>
        /// Retourne une énumération de domaines.
        /// </summary>
        /// <returns>Énumération de domaine.</returns>
        public IEnumerable<IDomain> GetDomains()
        {
            // The wrapping is lazy: each enumeration queries the domain manager again and creates
            // new wrappers.
            return DomainManager.GetDomains().Select(domain => new DomainWrapper(domain));
        }
    }
}
