using Sitecore.SecurityModel;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Permet d'instancier des objets SecurityDisabler
    /// </summary>
    public class SecurityDisablerFactory : ISecurityDisablerFactory
    {
        /// <summary>
        /// Permet de créer un objet ISecurityDisabler permettant de désactiver la validation de sécurité dans le bloc
        /// en cours.
        /// </summary>
        /// <returns>Retourne un objet ISecurityDisabler</returns>
        public ISecurityDisabler CreateSecurityDisabler()
        {
            // Security checks stay off from this call until the returned object is disposed, so
            // use it in a using block.
            return new SecurityDisablerWrapper(new SecurityDisabler());
        }
    }
}
