using Aldevel.Framework.ServiceLocator;

namespace Aldevel.UI.Core.Dependencies
{
    /// <summary>
    /// Implementations add their service registrations to the given registrer.
    /// </summary>
    public interface IDependenciesRegistrer
    {
        /// <summary>
        /// Registers dependencies in the provided registrer.
        /// </summary>
        /// <param name="p_Registrer">The registrer.</param>
        void RegisterDependencies(IServiceRegistrer p_Registrer);
    }
}
