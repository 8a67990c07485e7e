/*
 * Facet model for a distance field, whose indexed field name comes from the "DistanceFieldName"
 * list parameter. Validation keeps the base checks and adds an error when that name resolves to
 * empty.
 */
#region

using Aldevel.Framework.CNL;
using System;
using Aldevel.Framework.Renderings;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DistanceFacetModel : FacetBaseModel
    {
        #region Properties

        /// <summary>
        /// Computed on every read from the current parameter value, so no field name is cached.
        /// </summary>
        public override string Field { get { return ToAldevelFieldName(ParametersHelper.GetListValueParam("DistanceFieldName"), true); } }

        #endregion

        #region Constructors

        public DistanceFacetModel()
        {
        }

        public DistanceFacetModel(FacetModelConfiguration p_FacetModelConfiguration)
            : base(p_FacetModelConfiguration)
        {
            Precondition.NotNull(p_FacetModelConfiguration, () => p_FacetModelConfiguration);
        }

        #endregion

        #region Methods

        protected override void OnValidateModel(ErrorReport p_ErrorReport)
        {
            // Base errors are collected first, and the field check then appends its own.
            base.OnValidateModel(p_ErrorReport);
            if (string.IsNullOrEmpty(Field))
            {
                p_ErrorReport.AddError(Labels["The distance field name needs to be set."]);
            }
        }

        #endregion
    }
}
