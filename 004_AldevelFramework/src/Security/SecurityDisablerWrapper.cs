using Aldevel.Framework.CNL;
using Sitecore.SecurityModel;
using System;
namespace Aldevel.Framework.Security
{
    /// <summary>
    /// Wrapper pour la classe SecurityDisabler.
    /// </summary>
    public class SecurityDisablerWrapper : ISecurityDisabler
    {
        private readonly SecurityDisabler m_SecurityDisabler;
        /// <summary>
        /// Construit une nouvelle instance de la classe SecurityDisablerWrapper.
        /// </summary>
        /// <param name="p_SecurityDisabler">Classe SecurityDisabler à encapsuler.</param>
        /// <exception cref="ArgumentNullException" />
        public SecurityDisablerWrapper(SecurityDisabler p_SecurityDisabler)
        {
            Precondition.NotNull(p_SecurityDisabler, () => () => p_SecurityDisabler);
            m_SecurityDisabler = p_SecurityDisabler;
        }
        /// <summary>
        /// Réactive la validation de sécurité.
        /// </summary>
        public void Dispose()
        {
            // Disposing restores the security state that was active before the disabler was
            // created.
            m_SecurityDisabler.Dispose();
        }
    }
}
