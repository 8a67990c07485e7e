/*
 * Creates a Sitecore visitor identification web control for the object factory by naming its type
 * as an assembly-qualified string and having the base handler instantiate it with the given
 * arguments. Because the type is named only as text, this code needs no compile-time reference to
 * it.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Compatibility;
using Aldevel.Framework.ObjectFactory.TypeHandlers;
using Aldevel.Framework.Utils;
using Sitecore.Web.UI;

namespace Aldevel.UI.Components.Assembly
{
  public class VisitorIdentificationProviderTypeHandler : BaseCreateInstanceTypeHandler<WebControl>
  {
    /// <summary>
    /// Chains to the other constructor with a new AldevelReflectionFactory.
    /// </summary>
    public VisitorIdentificationProviderTypeHandler() : this(new AldevelReflectionFactory())
    {
    }

    public VisitorIdentificationProviderTypeHandler(IAldevelReflectionFactory p_ReflectionFactory)
      : base(p_ReflectionFactory)
    {
    }


    public override WebControl CreateInstance(ISitecoreFeaturesResolver p_SitecoreFeaturesResolver, 
      object[] p_Arguments)
    {
      Precondition.NotNull(p_SitecoreFeaturesResolver, () => p_SitecoreFeaturesResolver);
      return CreateSpecificTypeInstance("Sitecore.Web.UI.WebControls.VisitorIdentification, Sitecore.Analytics",
        p_Arguments);
    }
  }
}
