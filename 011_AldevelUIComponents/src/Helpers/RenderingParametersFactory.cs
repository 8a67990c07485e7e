/*
 * Builds the parameter set for a rendering as a flat string dictionary in three layers. Values
 * parsed from the rendering's "Additional Parameters" entry go in first. The rendering's own
 * parameters then overwrite them, and fields of the datasource item whose names do not begin with
 * "__" overwrite both. The result is wrapped in DictionaryParametersWrapper.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Aldevel.Framework.Collections;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;

namespace Aldevel.UI.Components.Helpers
{
    /// <summary>
    ///   Generate IRenderingParameters from IRendering.
    /// </summary>
    public class RenderingParametersFactory : IRenderingParametersFactory
    {
        readonly IWebUtil m_WebUtil;

        /// <summary>
        ///   Initializes an instance of RenderingParametersFactory.
        /// </summary>
        public RenderingParametersFactory(IWebUtil p_WebUtil)
        {
            Precondition.NotNull(p_WebUtil, () => p_WebUtil);

            m_WebUtil = p_WebUtil;
        }

        /// <summary>
        ///   Merge fields from the datasource into the rendering parameters.
        /// </summary>
        /// <param name="p_Rendering"></param>
        /// <exception cref="ArgumentNullException">Throws ArgumentNullException if p_Rendering is null.</exception>
        public IRenderingParameters CreateRenderingParameters(IRendering p_Rendering)
        {
            Precondition.NotNull(p_Rendering, () => p_Rendering);

            // A null Parameters collection is treated as empty rather than failing.
            IDictionary<string, string> parameters = (p_Rendering.Parameters == null)
                                                         ? new Dictionary<string, string>()
                                                         : p_Rendering.Parameters.ToDictionary();

            parameters = MergeAdditionalParameters(p_Rendering, parameters);
            parameters = MergeDataSourceFieldsWithRenderingParameters(p_Rendering, parameters);

            return new DictionaryParametersWrapper(parameters);
        }

        void ApplyFieldValues(IDictionary<string, string> p_Parameters, IEnumerable<IItemField> p_Fields)
        {
            // Indexer assignment lets a datasource field replace a rendering parameter with the
            // same name instead of throwing on the duplicate.
            p_Fields.Where(field => !field.Name.StartsWith("__"))
                           .ForEach(field => p_Parameters[field.Name] = field.Value);
        }

        IDictionary<string, string> MergeAdditionalParameters(IRendering p_Rendering, IDictionary<string, string> p_Parameters)
        {
            IDictionary<string, string> mergedParameters = new Dictionary<string, string>();

            string additionalParametersString;
            // The raw "Additional Parameters" entry stays in p_Parameters, so it also appears in
            // the result under its own name.
            if (p_Rendering.Parameters != null && p_Rendering.Parameters.ToDictionary().TryGetValue("Additional Parameters", out additionalParametersString))
            {
                IDictionary<string, string> additionalParameters = m_WebUtil.ParseUrlParameters(additionalParametersString);

                foreach (var item in additionalParameters)
                {
                    mergedParameters[item.Key] = item.Value;
                }
            }

            // Copied after the additional parameters so an explicit rendering parameter wins: if
            // parsing gives a=1 and b=2 and the rendering has b=3, the result holds a=1 and b=3.
            p_Parameters.ForEach(item => mergedParameters[item.Key] = item.Value);

            return mergedParameters;
        }

        IDictionary<string, string> MergeDataSourceFieldsWithRenderingParameters(IRendering p_Rendering, IDictionary<string, string> p_Parameters)
        {
            // Works on a copy so the dictionary passed in is left unchanged.
            IDictionary<string, string> renderingParameters = new Dictionary<string, string>(p_Parameters);

            // Without a datasource item the parameters are returned as merged so far.
            if (p_Rendering.DataSourceItem != null)
            {
                ApplyFieldValues(renderingParameters, p_Rendering.DataSourceItem.GetItemFields());
            }

            return renderingParameters;
        }
    }
}
