using System;
using System.Collections.Generic;
using System.Reflection;
using System.Web.UI;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.Utils;
using Aldevel.SearchProvider.ContentSearch;
using Aldevel.SearchProvider.Licensing;
using Aldevel.UI.Helpers;
using Sitecore.ContentSearch;
using Sitecore.Diagnostics;
using Sitecore.Web.UI.WebControls;

namespace Aldevel.UI
{
  /// <summary>
  /// Summary description for AldevelUserControl.
  /// </summary>
  [Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public class AldevelUserControl : UserControl
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(
      MethodBase.GetCurrentMethod().DeclaringType );

    private string m_UniqueControlId;
    /// <summary>
    /// Holds the datasource item after its first successful lookup; see DataSourceItem.
    /// </summary>
    private IItem m_DatasourceItem;

    protected ISitecoreContext SitecoreContext
    {
      get;
      private set;
    }

    protected ISitecoreHelper SitecoreHelper
    {
      get;
      private set;
    }

    protected IRendering Rendering
    {
      get;
      private set;
    }

    protected IParametersHelper ParametersHelper
    {
      get;
      private set;
    }

    protected IFieldHelper FieldHelper
    {
      get;
      private set;
    }

    protected ILicenseManager LicenseManager
    {
      get;
      private set;
    }

    /// <summary>
    /// The parameters of the parent sublayout as a string.
    /// </summary>
    [Obsolete( "Use the \"Parameters\" property on the parent \"Sublayout\" instead." )]
    protected string StringParameters
    {
      get
      {
        var parameters = "";

        // The parent must be the Sublayout itself; any other parent yields an empty string.
        var sublayout = Parent as Sublayout;
        if ( sublayout != null )
        {
          parameters = sublayout.Parameters;
        }

        return parameters;
      }
    }

    /// <summary>
    /// Returns the current database.
    /// </summary>
    protected IDatabaseWrapper CurrentDatabase
    {
      get
      {
        return SitecoreContext.GetCurrentDatabase();
      }
    }

    /// <summary>
    /// Gets the DataSource dropped in the sublayout
    /// </summary>
    protected IItem DataSourceItem
    {
      get
      {
        // Only a non-null result is cached, so a missing item is looked up again on every access.
        // Reading this before OnLoad has set SitecoreContext and Rendering throws a
        // NullReferenceException.
        return m_DatasourceItem ?? ( m_DatasourceItem = SitecoreContext.GetCurrentDatabase().GetItem( Rendering.DataSource ) );
      }
    }

    /// <summary>
    /// The parameters of the parent sublayout.
    /// </summary>
    public IRenderingParameters Parameters
    {
      get
      {
        // ParametersHelper is assigned in OnLoad, and before that this getter throws.
        return ParametersHelper.RawParameters;
      }
    }

    /// <summary>
    /// Returns the unique ID of the Sublayout.
    /// </summary>
    [Obsolete("Use the ClientID property of the parent Sublayout instead.")]
    protected string UniqueControlId
    {
      get
      {
        // Computed once. Assert.IsNotNull throws when the parent is not a Sublayout. A sublayout
        // without a user control caches an empty string, so it is not retried.
        if ( m_UniqueControlId == null )
        {
          var sublayout = Parent as Sublayout;
          Assert.IsNotNull( sublayout, "Cannot get parent sublayout" );

          if ( sublayout != null )
          {
            Control uc = sublayout.GetUserControl();
            m_UniqueControlId = (uc != null) ? uc.ClientID : "";
          }
        }

        return m_UniqueControlId;
      }
    }

    /// <summary>
    /// Gets the name of the index source.
    /// </summary>
    /// <value>
    /// The name of the index source.
    /// </value>
    public string IndexSourceName
    {
      get
      {
        // Not cached: the index is resolved again from the rendering item on each read.
        var searchIndex = SitecoreHelper.GetSearchIndex( Rendering.Item.ToIndexable() );
        return SitecoreHelper.GetIndexNamesBuilder( searchIndex ).BuildSourceName();
      }
    }

    /// <summary>
    /// Gets the name of the culture.
    /// </summary>
    /// <value>
    /// The name of the culture.
    /// </value>
    public string CultureName
    {
      get
      {
        return SitecoreContext.GetTwoLetterISOCultureName();
      }
    }

    /// <summary>
    /// Gets the langue name (i.e.: "en").
    /// </summary>
    public string LanguageName
    {
      get
      {
        return SitecoreContext.GetLanguageName();
      }
    }

    public string ToAldevelFieldName( string p_SitecoreField, bool p_UsePrefix = true )
    {
      // The mapping is resolved against the rendering item, not the context item.
      return FieldHelper.ToAldevelFieldName( Rendering.Item.ToIndexable(), p_SitecoreField, p_UsePrefix );
    }

    /// <summary>
    /// OnLoad event handler
    /// </summary>
    protected override void OnLoad( EventArgs p_Args )
    {
      // Order matters here. base.OnLoad runs first, SitecoreHelper needs SitecoreContext and
      // FieldHelper needs SitecoreHelper. ParametersHelper is built last, so it receives the
      // Rendering after the licence check has adjusted its datasource.
      base.OnLoad( p_Args );

      LicenseManager = LicenseManagerSingleton.LicenseManager;

      // Get the parent sublayout
      var sublayout = Parent as Sublayout;

      // Instanciate required helpers
      SitecoreContext = new SitecoreContextWrapper();

      SitecoreHelper = new SitecoreHelper( SitecoreContext, new AldevelIndexFetcher() );

      FieldHelper = new FieldHelper( SitecoreHelper );

      // sublayout is null when the parent is not a Sublayout, and it is passed to the wrapper as
      // is.
      Rendering = new SublayoutWrapper( sublayout );

      // Without the Recommendation feature licensed, the datasource is cleared before any helper
      // or property reads it.
      if ( ! LicenseManager.IsFeatureEnabled( LicenseFeature.Recommendation ) )
      {
        Rendering.DataSource = "";
        Rendering.DataSourceItem = null;
      }

      ParametersHelper = new ParametersHelper( Rendering );
    }

    /// <summary>
    /// Gets a layout parameter.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected string GetListValueParam( string p_ParameterName )
    {
      return ParametersHelper.GetListValueParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a layout parameter.
    /// </summary>
    /// <typeparam name="TEnum">Type of the well-known parameter.</typeparam>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    /// <param name="p_DefaultValue">The value to be returned if the parameter is empty or the generic type is
    /// not an enumerated type.</param> 
    protected TEnum GetListValueEnumParam<TEnum>( string p_ParameterName, TEnum p_DefaultValue ) where TEnum : struct
    {
      var enumValue = p_DefaultValue;

      // p_DefaultValue is returned unchanged when TEnum is not an enum, or when the parameter is
      // blank or whitespace.
      if ( typeof( TEnum ).IsEnum )
      {
        var parameter = ParametersHelper.GetListValueParam( p_ParameterName );

        // Parsing ignores case, so a stored "descending" matches a member named Descending.
        if ( !string.IsNullOrWhiteSpace( parameter ) && !Enum.TryParse( parameter, true, out enumValue ) )
        {
          s_Logger.Warn(
            "An error occured while converting the value \"{0}\" to the enumerated type \"{1}\". " +
            "The enumerated type default value will be returned instead.",
            parameter, typeof( TEnum ).FullName );
        }
      }
      else
      {
        // TEnum is only checked at run time, so this warning is written on every call made with a
        // non-enum TEnum.
        s_Logger.Warn(
          "The generic parameter \"{0}\" is not an enumerated type. The generic type default value will be returned instead.",
          typeof( TEnum ).FullName );
      }

      return enumValue;
    }

    /// <summary>
    /// Gets an enumerable parameter.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected IEnumerable<string> GetEnumerableParam( string p_ParameterName )
    {
      return ParametersHelper.GetEnumerableParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a layout parameter that can contains multiple custom values.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected IEnumerable<string> GetListValuesParam( string p_ParameterName )
    {
      return ParametersHelper.GetListValuesParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a string layout parameter.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected string GetStringParam( string p_ParameterName )
    {
      return ParametersHelper.GetStringParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a boolean layout parameter.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected bool GetBoolParam( string p_ParameterName )
    {
      return ParametersHelper.GetBoolParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a boolean layout parameter in a string format.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected string GetBoolParamInString( string p_ParameterName )
    {
      return ParametersHelper.GetBoolParamAsString( p_ParameterName );
    }

    /// <summary>
    /// Gets an integer layout parameter.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected int GetIntParam( string p_ParameterName )
    {
      return ParametersHelper.GetIntParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a string layout parameter that contains a field name.
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected string GetFieldParam( string p_ParameterName )
    {
      return ParametersHelper.GetFieldParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a layout parameter that contains a facet item whose format is &lt;facet, comma, item&gt;
    /// </summary>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected string GetFacetItemParam( string p_ParameterName )
    {
      return ParametersHelper.GetFacetItemParam( p_ParameterName );
    }

    /// <summary>
    /// Gets a layout parameter.
    /// </summary>
    /// <typeparam name="T">Type of the layout parameter.</typeparam>
    /// <param name="p_ParameterName">Layout parameter name.</param>
    /// <param name="p_ConvertMethod">Method used to convert the string layout parameter to the desired type T.</param>
    /// <param name="p_DefaultValue">The value to be returned if the layout parameter is empty.</param>
    [Obsolete( "Use methods defined on IParametersHelper instead." )]
    protected T GetParam<T>( string p_ParameterName, Func<string, T> p_ConvertMethod, T p_DefaultValue = default(T) )
    {
      return ParametersHelper.GetParam( p_ParameterName, p_ConvertMethod, p_DefaultValue );
    }

    /// <summary>
    /// Find a control and set its visibility.
    /// </summary>
    /// <param name="p_ControlId">The identifier of the control to change its visibility.</param>
    /// <param name="p_IsVisible">Indicates whether the control should be visible or not.</param>
    /// <returns>True if the control has been found or false otherwise.</returns>
    [Obsolete( "Use \"if\" statements in the markup instead." )]
    protected bool TrySetControlVisibility( string p_ControlId, bool p_IsVisible )
    {
      var controlFound = false;

      // FindControl searches within this control's naming container, so IDs nested in child naming
      // containers are not found.
      var control = FindControl( p_ControlId );
      if ( control != null )
      {
        control.Visible = p_IsVisible;
        controlFound = true;
      }

      return controlFound;
    }
  }
}
