using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Configuration;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.Framework.SearchService;
using Aldevel.Framework.Utils;
using Aldevel.UI.Commands.EditCurrentRendering;
using Aldevel.UI.Helpers;
using Sitecore;
using Sitecore.Data.Items;
using Sitecore.Diagnostics;
using Sitecore.Text;
using Sitecore.Web;
using Sitecore.Web.UI.Sheer;

namespace Aldevel.UI
{
  /// <summary>
  /// Provides a set of utility methods and fields related to Sitecore.
  /// </summary>
  [Obsolete( "This class will be removed in version 5 of Aldevel for Sitecore." )]
  public static class SitecoreUtilities
  {
    private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(
      MethodBase.GetCurrentMethod().DeclaringType
      );

    private static readonly ISitecoreContext s_SitecoreContext = new SitecoreContextWrapper();
    private static readonly ISitecoreHelper s_SitecoreHelper = new SitecoreHelper();

    /// <summary>
    /// Parses the URL parameters.
    /// </summary>
    /// <param name="p_UrlParameters">URL parameters.</param>
    public static NameValueCollection ParseUrlParameters( string p_UrlParameters )
    {
      // Null or empty input returns an empty collection without calling WebUtil.
      var urlParams = new NameValueCollection();
      if ( !string.IsNullOrEmpty( p_UrlParameters ) )
      {
        urlParams = WebUtil.ParseUrlParameters( p_UrlParameters );
      }

      return urlParams;
    }

    /// <summary>
    /// Splits a string of pipe-separated items into an array.
    /// </summary>
    /// <param name="p_PipeSeparatedString">String of pipe-separated items.</param>
    public static IEnumerable<string> SplitPipeSeparatedString( string p_PipeSeparatedString )
    {
      // Null input throws. Empty entries are dropped, so "a||b|" yields "a" and "b".
      return p_PipeSeparatedString.Split( new[] { '|' }, StringSplitOptions.RemoveEmptyEntries );
    }

    /// <summary>
    /// Determines whether a given message is an event, by its name.
    /// </summary>
    /// <param name="p_Message">Message to check.</param>
    /// <param name="p_EventName">Event name.</param>
    public static bool IsEvent( Message p_Message, string p_EventName )
    {
      // The comparison is ordinal and ignores case, so "Event:Change" matches "event:change". A
      // null message name throws.
      return p_Message.Name.Equals( p_EventName, StringComparison.OrdinalIgnoreCase );
    }

    /// <summary>
    /// Determines whether a given message is a change event.
    /// </summary>
    /// <param name="p_Message">Message to check.</param>
    public static bool IsChangeEvent( Message p_Message )
    {
      return IsEvent( p_Message, "event:change" );
    }

    /// <summary>
    /// Determines whether a Sitecore item's template is derived from the Aldevel Configuration template 
    /// (including Aldevel Configuration template itself).
    /// </summary>
    /// <param name="p_Template">Sitecore item's item.</param>
    public static bool IsTemplateDerivedFromAldevel( ITemplateItem p_Template )
    {
      // The template's own ID and the IDs in its BaseTemplates list are checked against the
      // AldevelTemplates set.
      var aldevelTemplates = SitecoreIDs.Templates.AldevelTemplates;

      return aldevelTemplates.Any( id => id.Equals( p_Template.ID.ToString(), StringComparison.OrdinalIgnoreCase ) ) ||
              p_Template.BaseTemplates.Select( template => template.ID.ToString() ).Intersect( aldevelTemplates ).Any();
    }

    /// <summary>
    /// Determines whether a Sitecore item's template is derived from the specified template 
    /// (including the specified template itself).
    /// </summary>
    /// <param name="p_Template">Sitecore item's item.</param>
    /// <param name="p_TemplateId">Template id.</param>
    /// <returns>bool - whether the item's template is derived from the specified template id.</returns>
    public static bool IsTemplateDerivedFromId( TemplateItem p_Template, string p_TemplateId )
    {
      // True when the IDs are equal ignoring case; otherwise only the templates listed in
      // BaseTemplates are compared. A null p_TemplateId throws.
      var isTemplateType = true;

      if ( !p_TemplateId.Equals( p_Template.ID.ToString(), StringComparison.OrdinalIgnoreCase ) )
      {
        isTemplateType = p_Template.BaseTemplates.Select( ( template ) => template.ID.ToString() )
          .Any( ( template ) => p_TemplateId.Equals( template, StringComparison.OrdinalIgnoreCase ) );
      }

      return isTemplateType;
    }

    /// <summary>
    /// Gets the event value.
    /// </summary>
    /// <param name="p_Message">The message.</param>
    /// <param name="p_ValueKey">The value key.</param>
    public static string GetEventValue( Message p_Message, string p_ValueKey )
    {
      string value = null;
      // Returns null when Sender is not a NameValueCollection or lacks the key. AllKeys.Contains
      // compares exactly, so the key must also match in case.
      var eventValues = p_Message.Sender as NameValueCollection;

      if ( eventValues != null && eventValues.AllKeys.Contains( p_ValueKey ) )
      {
        value = eventValues[ p_ValueKey ];
      }

      return value;
    }

    /// <summary>
    /// Gets the event source.
    /// </summary>
    /// <param name="p_Message">The message.</param>
    public static string GetEventSource( Message p_Message )
    {
      return GetEventValue( p_Message, "__SOURCE" );
    }

    /// <summary>
    /// Returns the Sitecore items matching the provided item id.
    /// </summary>
    /// <param name="p_ItemID">Item id.</param>
    /// <returns><see cref="Item"/>.</returns>
    public static Item GetSitecoreItem( string p_ItemID )
    {
      // Uses the request's Sitecore context database. GetItem returns null when no item has this
      // ID or path.
      return Context.Database.GetItem( p_ItemID );
    }

    /// <summary>
    /// Unlike TryGetField, this throws when the field cannot be read. TryGetField only logs the
    /// underlying error as a warning, so the exception message carries just the ID.
    /// </summary>
    public static FieldType GetAldevelFieldType( IDatabaseWrapper p_Database, string p_FieldId )
    {
      Precondition.NotNull( p_Database, () => p_Database );
      Precondition.NotEmpty( p_FieldId, () => p_FieldId );

      string fieldName;
      string fieldType;

      FieldType fieldTypeToReturn;

      if ( TryGetField( p_Database, p_FieldId, out fieldName, out fieldType ) )
      {
        var field = new Aldevel.AbstractLayer.FieldManagement.FieldInformation( fieldName, fieldType );
        fieldTypeToReturn = field.FieldType;
      }
      else
      {
        throw new Exception( string.Format( "The field \"{0}\" does not exist.", p_FieldId ) );
      }

      return fieldTypeToReturn;
    }

    public static bool HasMultipleLinks( Sitecore.Links.LinkDatabase p_LinkDatabase, Item p_Item )
    {
      Precondition.NotNull( p_LinkDatabase, () => p_LinkDatabase );
      Precondition.NotNull( p_Item, () => p_Item );

      // True only for two or more references; a single reference returns false.
      return p_LinkDatabase.GetReferenceCount( p_Item ) > 1;
    }

    /// <summary>
    /// Builds an expression calling the string-keyed indexer, so p_FieldName "Title" gives
    /// instance["Title"]. C# names indexers Item unless IndexerName renames them, and
    /// DefaultMemberAttribute then records the new name.
    /// </summary>
    internal static Expression GetFieldIndexerExpression( ParameterExpression p_Instance, string p_FieldName )
    {
      // Get the default indexed property name 
      var indexedPropertyName = "Item";

      // Try getting the DefaultMemberAttribute, which holds that name
      var defaultMember = p_Instance.Type.GetCustomAttributes( typeof( DefaultMemberAttribute ), true );
      if ( defaultMember.Any() )
      {
        indexedPropertyName = ( defaultMember[ 0 ] as DefaultMemberAttribute ).MemberName;
      }

      // Try getting a PropertyInfo for the indexer
      var p = p_Instance.Type.GetProperty( indexedPropertyName, new[] { typeof( string ) } );
      // Assert.IsNotNull throws when the type has no indexer taking a single string.
      Assert.IsNotNull( p, "Could not find the proper indexer. Expecting: string this[string]" );

      // Building the lambda
      var indexerMethod = p.GetMethod;
      return Expression.Call( p_Instance, indexerMethod, Expression.Constant( p_FieldName ) );
    }

    /// <summary>
    /// Tries getting the field name and the field type of Sitecore item's field with its id.
    /// </summary>
    /// <param name="p_Database">Database.</param>
    /// <param name="p_FieldId">Field id.</param>
    /// <param name="p_FieldName">Out field name.</param>
    /// <param name="p_FieldType">Out field type.</param>
    /// <returns>bool - whether the field has been found.</returns>
    private static bool TryGetField( IDatabaseWrapper p_Database, string p_FieldId, out string p_FieldName, out string p_FieldType )
    {
      // The out values start as empty strings and stay so on any failure. Empty or non-ID input
      // returns false without logging. Missing items and lookup errors are logged as warnings.
      var fieldFound = false;

      p_FieldName = "";
      p_FieldType = "";

      try
      {
        if ( !string.IsNullOrEmpty( p_FieldId ) && Sitecore.Data.ID.IsID( p_FieldId ) )
        {
          var field = p_Database.GetItem( p_FieldId );

          Assert.IsNotNull( field, "The Sitecore item does not exist." );
          // The ID must point to an item carrying a Type field. Assert failures here are caught
          // below and turned into a false result.
          Assert.IsNotNull( field.GetFieldValue( "Type" ), "The Sitecore item does not have a \"Type\" field." );

          p_FieldName = field.Name;
          p_FieldType = field.GetFieldValue( "Type" );

          fieldFound = true;
        }
      }
      catch ( Exception exception )
      {
        s_Logger.Warn( string.Format( "An error occured while trying to get field \"{0}\".", p_FieldId ), exception );
      }

      return fieldFound;
    }

    public static bool IsFieldString( IDatabaseWrapper p_Database, string p_FieldId )
    {
      var fieldType = GetAldevelFieldType( p_Database, p_FieldId );
      // Only ShortString and LongString count. A missing field throws through GetAldevelFieldType
      // rather than returning false.
      return fieldType == FieldType.ShortString || fieldType == FieldType.LongString;
    }

    /// <summary>
    /// Gets the rendering definition object that was registered by the command RenderingFieldEditor
    /// which represents the rendering opened by the editor.
    /// </summary>
    /// <returns>The rendering definition.</returns>
    public static IRenderingDefinition GetRenderingDefinition( RenderingPropertiesFieldEditorArgs p_Args )
    {
      Precondition.NotNull( p_Args, () => p_Args );

      var renderings = p_Args.LayoutDefinition.GetDevice( p_Args.DeviceId ).Renderings;

      IRenderingDefinition renderingDefinition = null;

      // A device without renderings yields null.
      if( renderings != null )
      {
        var currentRenderingIndex = p_Args.SelectedIndex;

        // Assert.IsTrue throws when SelectedIndex points past the last rendering, for example
        // index 3 with three renderings.
        Assert.IsTrue( currentRenderingIndex < renderings.Count(), "The selected index cannot be bigger than the number of renderings" );

        renderingDefinition = renderings.ElementAt( currentRenderingIndex );
      }

      return renderingDefinition;
    }
  }
}
