/*
 * Registers the config service's controller routes so that they are guarded by a permissions
 * check. Register validates its arguments, then asks the injected factory for a secured routes
 * registerer built around the stored permissions validator. It hands that registerer the base
 * path, assembly and HTTP configuration.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Registerers;
using Aldevel.Service.Api.Framework.Security;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.ConfigServiceBase.Routes
{
    public class ConfigServiceRoutesRegisterer : IControllerRoutesRegisterer
    {
        private readonly IControllerRoutesRegistererFactory m_ControllerRoutesRegistererFactory;
        private readonly IPermissionsValidator m_PermissionsValidator;

        /// <summary>
        /// The public parameterless constructor wires the default factory and the config-admin
        /// permissions validator; the internal one accepts substitutes.
        /// </summary>
        public ConfigServiceRoutesRegisterer() : this(new ControllerRoutesRegistererFactory(),
                                                      new AldevelConfigAdminPermissionsValidator())
        {
        }

        internal ConfigServiceRoutesRegisterer(IControllerRoutesRegistererFactory p_ControllerRoutesRegistererFactory,
                                               IPermissionsValidator p_PermissionsValidator)
        {
            Precondition.NotNull(p_ControllerRoutesRegistererFactory, () => p_ControllerRoutesRegistererFactory);
            Precondition.NotNull(p_PermissionsValidator, () => p_PermissionsValidator);

            m_ControllerRoutesRegistererFactory = p_ControllerRoutesRegistererFactory;
            m_PermissionsValidator = p_PermissionsValidator;
        }

        public void Register(string p_BasePath, IAssembly p_Assembly, IHttpConfiguration p_Configuration)
        {
            Precondition.NotEmpty(p_BasePath, () => p_BasePath);
            Precondition.NotNull(p_Assembly, () => p_Assembly);
            Precondition.NotNull(p_Configuration, () => p_Configuration);

            // A new secured registerer is requested on every call rather than kept in a field.
            m_ControllerRoutesRegistererFactory.CreateSecuredControllerRoutesRegisterer(m_PermissionsValidator).Register(p_BasePath, p_Assembly,  p_Configuration);
        }
    }
}
