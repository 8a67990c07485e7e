using System;

using Aldevel.Framework.Renderings;

namespace Aldevel.UI.Components.Helpers
{
    /// <summary>
    /// Defines a factory used to build a ParametersHelper.
    /// </summary>
    [Obsolete("IParameterHelperFactory was part of the transition from the legacy UI to the new Aldevel for Sitecore Hive Framework and is not used anymore.")]
    public interface IParameterHelperFactory
    {
        IParametersHelper CreateParametersHelper(IRendering p_Rendering);
    }
}
