using System.Linq;
using System.Reflection;
using System.Web.Mvc;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Log;
using Aldevel.Framework.Caching;
using Aldevel.Framework.Utils;
using Aldevel.UI.Caches;
using Aldevel.UI.Security;

namespace Aldevel.UI.Controllers
{
    /// <summary>
    /// Controller responsible to retrive the fields.
    /// </summary>
    [SitecoreAuthorize]
    [System.Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class FieldsController : Controller
    {
        #region Fields

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly ICacheHandler<FieldConfig> m_CacheHandler;
        private readonly IFieldsCacheInitializer m_FieldsCacheInitializer;

        public const int DEFAULT_AMOUNT_OF_FIELDS = 20;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsController"/> class.
        /// </summary>
        public FieldsController()
            : this(new FieldsCacheHandler(), new FieldsCacheInitializer())
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldsController"/> class.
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

        #region Methods

        /// <summary>
        /// Retrieves all the fields in cache and filters them according to the provided criteria.
        /// </summary>
        /// <param name="p_Query">A string used to filter the returned fields based on their names.</param>
        /// <param name="p_Sort">Filter the fields based on whether their are sortable.</param>
        /// <param name="p_IsFacet">Filter the fields based on whether they are facets.</param>
        /// <param name="p_IsNumber">Filter the fields based on whether they are numbers.</param>
        /// <param name="p_IsNumberOrDate">Filter the fields based on whether they are numbers or dates.</param>
        /// <returns>A <c>JSON</c> object containing the retreived fields.</returns>
        public ActionResult Default(
            [Bind(Prefix = "filter")] string p_Query,
            [Bind(Prefix = "sort")] bool p_Sort = false,
            [Bind(Prefix = "isFacet")] bool p_IsFacet = false,
            [Bind(Prefix = "isNumeric")] bool p_IsNumber = false,
            [Bind(Prefix = "isNumericOrDate")] bool p_IsNumberOrDate = false)
        {
            s_Logger.TraceEntering("Default");
             
            // The cache is initialized on every request before reading; the initializer decides
            // whether any work is needed.
            Initialize();

            // A field is kept only if its name contains the filter text, ignoring case, and it
            // passes every enabled type filter. Take is applied after filtering, so at most twenty
            // matching fields are returned, in the order the cache yields them.
            var result = m_CacheHandler.Get(
                (fieldName, fieldConfig) => ValidateFieldName(p_Query, fieldName) && ValidateFilters(fieldConfig, p_Sort, p_IsFacet, p_IsNumber, p_IsNumberOrDate)
            ).Take(DEFAULT_AMOUNT_OF_FIELDS); //By default limit the amount of field to 20

            s_Logger.TraceExiting("Default");
            
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Validates the filters.
        /// </summary>
        /// <param name="p_FieldConfig">The field config.</param>
        /// <param name="p_FilterIsSortable">if set to <c>true</c> filter out the non-sortable fields.</param>
        /// <param name="p_FilterIsFacet">if set to <c>true</c> filter out the non-facets fields.</param>
        /// <param name="p_IsNumber">if set to <c>true</c> filter out the non-numerical fields.</param>
        /// <param name="p_IsNumberOrDate">if set to <c>true</c> filter out the non-numerical and non-dates fields.</param>
        /// <returns>A value indicating whether the filters are valid.</returns>
        private bool ValidateFilters(FieldConfig p_FieldConfig, bool p_FilterIsSortable, bool p_FilterIsFacet, bool p_IsNumber,
            bool p_IsNumberOrDate)
        {
            // Each flag only narrows the result; a false flag never excludes a field. Setting both
            // the numeric and the numeric-or-date flags therefore returns only numeric fields,
            // because numeric is the stricter test.
            return (!p_FilterIsSortable || p_FieldConfig.IsSortable)
                   && (!p_FilterIsFacet || IsFacet(p_FieldConfig))
                   && (!p_IsNumber || IsNumeric(p_FieldConfig.FieldType))
                   && (!p_IsNumberOrDate || IsNumericOrDate(p_FieldConfig.FieldType));
        }

        /// <summary>
        /// Validates the name of the field.
        /// </summary>
        /// <param name="p_Query">The query.</param>
        /// <param name="p_FieldName">Name of the field.</param>
        /// <returns>A value indicating whether the field name is valid.</returns>
        private bool ValidateFieldName(string p_Query, string p_FieldName)
        {
            return p_FieldName.ContainsIgnoreCase(p_Query);
        }

        /// <summary>
        /// Initializes this instance.
        /// </summary>
        private void Initialize()
        {
            m_FieldsCacheInitializer.Initialize(m_CacheHandler);
        }

        /// <summary>
        /// Determines whether the specified field config is a facet.
        /// </summary>
        /// <param name="p_FieldConfig">The field config.</param>
        /// <returns>A value indicating whether the field config is a facet.</returns>
        private bool IsFacet(FieldConfig p_FieldConfig)
        {
            // Multi-value fields count as facets even when they are not flagged as facets.
            return p_FieldConfig.IsFacet || p_FieldConfig.IsMultiValue;
        }

        /// <summary>
        /// Determines whether the specified field type is a numeric type.
        /// </summary>
        /// <param name="p_FieldType">Type of the field.</param>
        /// <returns>A value indicating whether the field is a numeric type.</returns>
        private bool IsNumeric(FieldType p_FieldType)
        {
            // Only Double, Integer and Long count as numeric; every other type, including Date,
            // fails this test.
            return p_FieldType == FieldType.Double
                   || p_FieldType == FieldType.Integer
                   || p_FieldType == FieldType.Long;
        }

        /// <summary>
        /// Determines whether [is numeric or date] [the specified p_ field type].
        /// </summary>
        /// <param name="p_FieldType">Type of the field.</param>
        /// <returns>A value indicating whether the field type is a numeric or date.</returns>
        private bool IsNumericOrDate(FieldType p_FieldType)
        {
            return IsNumeric(p_FieldType) || p_FieldType == FieldType.Date;
        }

        #endregion
    }
}
