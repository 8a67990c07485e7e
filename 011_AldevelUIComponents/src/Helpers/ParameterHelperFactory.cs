/*
 * Builds one ParametersHelper per rendering, giving every helper the same three collaborators that
 * were captured when the factory was constructed.
 */
using System;

using Aldevel.Framework.CNL;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.UI.Core.Helpers;
using Aldevel.UI.Core.Parameters;
using Aldevel.UI.Core.State;

namespace Aldevel.UI.Components.Helpers
{
    /// <summary>
    /// Factory used to build a ParametersHelper.
    /// </summary>
    [Obsolete("ParameterHelperFactory was part of the transition from the legacy UI to the new Aldevel for Sitecore Hive Framework and is not used anymore.")]
    public class ParameterHelperFactory : IParameterHelperFactory
    {
        private readonly IFieldHelper m_FieldHelper;
        private readonly IImageParameterSerializer m_ImageParameterSerializer;
        private readonly IWebUtil m_WebUtil;

        public ParameterHelperFactory(IFieldHelper p_FieldHelper, IImageParameterSerializer p_ImageParameterSerializer,
                                      IWebUtil p_WebUtil)
        {
            // Each collaborator goes through the precondition check before any field is assigned,
            // so a factory that gets past these checks holds all three dependencies.
            Precondition.NotNull(p_FieldHelper, () => p_FieldHelper);
            Precondition.NotNull(p_ImageParameterSerializer, () => p_ImageParameterSerializer);
            Precondition.NotNull(p_WebUtil, () => p_WebUtil);

            m_FieldHelper = p_FieldHelper;
            m_WebUtil = p_WebUtil;
            m_ImageParameterSerializer = p_ImageParameterSerializer;
        }

        public IParametersHelper CreateParametersHelper(IRendering p_Rendering)
        {
            // The rendering is not checked here; the ParametersHelper constructor checks it and
            // immediately merges its parameters, additional parameters and data source fields, so
            // each call snapshots the rendering's state at that moment.
            return new ParametersHelper(p_Rendering, m_FieldHelper, m_ImageParameterSerializer, m_WebUtil);
        }
    }
}
