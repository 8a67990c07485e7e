/*
 * Operation filter that rewrites each operation tag, the controller name, to its prefix without a
 * version suffix, so versioned controllers group under one tag. A tag without such a suffix throws
 * ControllerNameException.
 */
using System;
using System.Web.Http.Description;
using Aldevel.Framework.CNL;
using Aldevel.Service.Api.Framework.Helpers;
using Aldevel.Service.Api.Framework.Routes.Exceptions;
using Swashbuckle.Swagger;

namespace Aldevel.Service.Api.Framework.Swagger.OperationFilters
{
    public class VersionRemoverFilter : IOperationFilter
    {
        /// <summary>
        /// Letters followed by v plus digits, or by beta. "ordersv2" and "ordersbeta" both give
        /// "orders", while "orders" or "orders2v1" do not match.
        /// </summary>
        internal const string CONTROLLER_PREFIX_EXTRACTOR = @"^([a-z]+)(?:v\d+|beta)$";

        private readonly IRegexHelper m_RegexHelper;

        /// <summary>
        /// The public constructor uses RegexIgnoreCaseHelper, while the internal one takes any
        /// IRegexHelper.
        /// </summary>
        public VersionRemoverFilter() : this(new RegexIgnoreCaseHelper())
        {

        }

        internal VersionRemoverFilter(IRegexHelper p_RegexHelper)
        {
            Precondition.NotNull(p_RegexHelper, () => p_RegexHelper);
            m_RegexHelper = p_RegexHelper;
        }

        #region IOperationFilter

        public void Apply(Operation p_Operation, SchemaRegistry p_SchemaRegistry, ApiDescription p_ApiDescription)
        {
            if (p_Operation == null)
            {
                return;
            }
            for (int i = 0; i < p_Operation.tags.Count; i++)
            {
                // Each tag is replaced in place by index; the first tag that fails to match stops
                // the loop with the exception.
                p_Operation.tags[i] = RemoveVersionFromTag(p_Operation.tags[i]);
            }
        }


        private string RemoveVersionFromTag(string p_OperationTag)
        {
            string prefix = m_RegexHelper.ExtractSingleGroup(p_OperationTag, CONTROLLER_PREFIX_EXTRACTOR);
            if (String.IsNullOrEmpty(prefix))
            {
                throw new ControllerNameException(string.Format(@"Unable to extract prefix of controller ""{0}"".", p_OperationTag));
            }
            return prefix;
        }
        #endregion

    }

}
