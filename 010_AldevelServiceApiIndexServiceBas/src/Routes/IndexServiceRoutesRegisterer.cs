using Aldevel.Framework.CNL;
using Aldevel.Framework.Utils;
using Aldevel.Service.Api.Framework.Routes.Registerers;
using Aldevel.Service.Api.Framework.Security;
using Aldevel.Service.Api.Framework.Wrappers;

namespace Aldevel.Service.Api.IndexServiceBase.Routes
{
  /// <summary>
  /// Register all configuration API controller routes.
  /// </summary>
  public class IndexServiceRoutesRegisterer : IControllerRoutesRegisterer
  {
    #region Private readonly instance members

    /// <summary>Factory from which the registerer shall be created.</summary>
    private readonly IControllerRoutesRegistererFactory m_ControllerRoutesRegistererFactory;

    /// <summary>Permission validator.</summary>
    private readonly IPermissionsValidator m_PermissionsValidator;

    #endregion

    #region Constructors

    /// <summary>
    /// Default constructor. Register all routes (consider system as a whole).
    /// </summary>
    public IndexServiceRoutesRegisterer() : this(new ControllerRoutesRegistererFactory(), new AldevelConfigAdminPermissionsValidator()) { }

    /// <summary>
    /// Internal constructor to make class testable.
    /// </summary>
    /// <param name="p_ControllerRoutesRegistererFactory">Factory from which the registerer shall be created.</param>
    /// <param name="p_PermissionsValidator">Permission validator.</param>
    internal IndexServiceRoutesRegisterer(IControllerRoutesRegistererFactory p_ControllerRoutesRegistererFactory, IPermissionsValidator p_PermissionsValidator)
    {
      // Both dependencies are mandatory; the public constructor wires the config-admin permissions
      // validator.
      Precondition.NotNull(p_ControllerRoutesRegistererFactory, () => p_ControllerRoutesRegistererFactory);
      Precondition.NotNull(p_PermissionsValidator, () => p_PermissionsValidator);

      m_ControllerRoutesRegistererFactory = p_ControllerRoutesRegistererFactory;
      m_PermissionsValidator = p_PermissionsValidator;
    }

    #endregion

    #region Public methods

    /// <summary>
    /// Registers all controller routes of the service.
    /// </summary>
    /// <param name="p_BasePath">The base path for all routes.</param>
    /// <param name="p_Assembly">Executing assembly.</param>
    /// <param name="p_Configuration">HTTP configuration.</param>
    public void Register(string p_BasePath, IAssembly p_Assembly, IHttpConfiguration p_Configuration)
    {
      // The base path must be non-empty, which is stricter than a null check; an empty prefix is
      // rejected here.
      Precondition.NotEmpty(p_BasePath, () => p_BasePath);
      Precondition.NotNull(p_Assembly, () => p_Assembly);
      Precondition.NotNull(p_Configuration, () => p_Configuration);

      // Every route goes through the secured registerer, so access to all controllers in the
      // assembly is gated by the injected validator. A new registerer is created on each call.
      m_ControllerRoutesRegistererFactory.CreateSecuredControllerRoutesRegisterer(m_PermissionsValidator).Register(p_BasePath, p_Assembly, p_Configuration);
    }

    #endregion

  }
}
