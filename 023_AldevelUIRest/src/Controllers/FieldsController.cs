#region Imports

using System.Linq;
using System.Web.Mvc;

using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Log;
using Aldevel.Framework.Utils;

using Aldevel.UI.Components.Caches;

#endregion

namespace Aldevel.UI.Rest.Controllers
{
    /// <summary>
    /// Class FieldsController.
    /// </summary>
    [SitecoreAuthorize]
    public class FieldsController : Controller
    {
		#region constants

		/// <summary>
		/// The amount of fields to retrieve if the caller does not specify how many to get.
		/// </summary>
		public const int DEFAULT_AMOUNT_OF_FIELDS = 20;

		#endregion

		#region static fields

		private static readonly ILogger s_Logger =
			AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

    	#endregion

       #region Fields      

        private readonly ICacheHandler<FieldConfig> m_CacheHandler;
        private readonly IFieldsCacheInitializer m_FieldsCacheInitializer;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsController" /> class.
        /// </summary>
        public FieldsController()
            : this(new FieldsCacheHandler(), new FieldsCacheInitializer())
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsController" /> class.
        /// </summary>
        /// <param name="p_CacheHandler">The cache handler.</param>
        /// <param name="p_FieldsCacheInitializer">The fields cache initializer.</param>
        public FieldsController(ICacheHandler<FieldConfig> p_CacheHandler, IFieldsCacheInitializer p_FieldsCacheInitializer)
        {
			Precondition.NotNull(p_CacheHandler, () => p_CacheHandler);
        	Precondition.NotNull(p_FieldsCacheInitializer, () => p_FieldsCacheInitializer);

            m_CacheHandler = p_CacheHandler;
            m_FieldsCacheInitializer = p_FieldsCacheInitializer;
        }

        #endregion

		#region Actions

		/// <summary>
		/// Gets the specified fields.
		/// </summary>
		/// <param name="p_Query">The field name query.</param>
		/// <param name="p_Sort">if set to <c>true</c>, [is sortable].</param>
		/// <param name="p_IsFacet">if set to <c>true</c> [is facet].</param>
		/// <param name="p_IsNumber">if set to <c>true</c> [is a number].</param>
		/// <param name="p_IsNumberOrDate">if set to <c>true</c> [is a number or date].</param>
		/// <returns>The fields that fit the supplied conditions.</returns>
		public ActionResult Default(
            [Bind(Prefix = "filter")]string p_Query,
            [Bind(Prefix = "sort")] bool p_Sort = false,
            [Bind(Prefix = "isFacet")] bool p_IsFacet = false,
			[Bind(Prefix = "isNumeric")] bool p_IsNumber = false,
			[Bind(Prefix = "isNumericOrDate")] bool p_IsNumberOrDate = false
            )
        {
			s_Logger.TraceEntering("Default");

			// Runs on every request, before the cache is read, so the cache is filled before it is
			// searched.
			Initialize();

        	// The name filter and the flag filters must all pass; Take caps the result at 20 after
        	// filtering, in the cache's own order.
        	var fieldConfigsFound = m_CacheHandler.Get((fieldName, fieldConfig) =>
        	                                            ValidateFieldName(p_Query, fieldName) &&
        	                                            ValidateFilters(fieldConfig, p_Sort, p_IsFacet, p_IsNumber,
        	                                                p_IsNumberOrDate)
        	                                           ).Take(DEFAULT_AMOUNT_OF_FIELDS);

			s_Logger.TraceExiting("Default");
            return Json(fieldConfigsFound, JsonRequestBehavior.AllowGet);
        }

		#endregion

		#region Private methods

		/// <summary>
		/// Each flag only narrows the result when true; with all flags false, every field passes
		/// the flag checks.
		/// </summary>
		private bool ValidateFilters(FieldConfig p_FieldConfig, bool p_FilterIsSortable, bool p_FilterIsFacet, bool p_IsNumber, bool p_IsNumberOrDate)
        {
			return ValidateIsSortableFilter(p_FilterIsSortable, p_FieldConfig) &&
				   ValidateIsFacetFilter(p_FilterIsFacet, p_FieldConfig) && ValidateIsNumberOrDateFilter(p_IsNumber, p_IsNumberOrDate, p_FieldConfig);
        }

    	private bool ValidateFieldName(string p_Query, string p_FieldName)
    	{
    		// Case-insensitive substring match, so a query "tit" matches "Title".
    		return p_FieldName.ContainsIgnoreCase(p_Query);
    	}

    	private void Initialize()
    	{
    		m_FieldsCacheInitializer.Initialize(m_CacheHandler);
    	}

		private bool ValidateIsSortableFilter(bool p_FilterIsSortable, FieldConfig p_FieldConfig)
		{
			// Sorting is an optional filter: false accepts every field, true keeps only sortable
			// ones.
			return !p_FilterIsSortable || p_FieldConfig.IsSortable;
		}

		private bool ValidateIsFacetFilter(bool p_FilterIsFacet, FieldConfig p_FieldConfig)
		{
            return !p_FilterIsFacet ||
                IsFacet(p_FieldConfig);
		}

		private bool ValidateIsNumberOrDateFilter(bool p_IsNumber, bool p_IsNumberOrDate, FieldConfig p_FieldConfig)
		{
			// Both flags may be set; then the field must be numeric, since numeric fields also
			// pass the number-or-date check.
			return (!p_IsNumber || IsNumeric(p_FieldConfig.FieldType)) && 
				   (!p_IsNumberOrDate || IsNumericOrDate(p_FieldConfig.FieldType));
		}

        private bool IsFacet(FieldConfig p_FieldConfig)
        {
            // Multi-value fields count as facets even when not flagged as such.
            return p_FieldConfig.IsFacet || p_FieldConfig.IsMultiValue;
        }

        private bool IsNumeric(FieldType p_FieldType)
        {
            // Int, Double and Float count as numeric; other types, including DateTime, do not.
            return p_FieldType == FieldType.Int || p_FieldType == FieldType.Double || p_FieldType == FieldType.Float;
        }

        private bool IsNumericOrDate(FieldType p_FieldType)
        {
            return IsNumeric(p_FieldType) || p_FieldType == FieldType.DateTime;
        }

        #endregion
    }
}
