namespace Aldevel.Framework.Configuration
{
   using System;
   using System.ComponentModel;

   using Aldevel.Framework.CNL;
   using Aldevel.Framework.Fields.Config;
   using Aldevel.Framework.Log;
   using Aldevel.Framework.Utils;

   /// <summary>
   /// Represents the configuration of a field.
   /// </summary>
   public class FieldConfiguration
   {
      /// <summary>Reference to the logger.</summary>
      private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

      /// <summary>The aldevel settings</summary>
      private readonly IAldevelSettings m_Settings;

      /// <summary>Gets or sets the type of the return.</summary>
      /// <value>The type of the return.</value>
      public Type ReturnType
      {
         get;
         set;
      }

      /// <summary>Gets or sets the type of the input.</summary>
      /// <value>The type of the input.</value>
      public Type InputType
      {
         get;
         set;
      }

      /// <summary>Gets or sets the type converter.</summary>
      /// <value>The type converter.</value>
      public TypeConverter TypeConverter
      {
         get;
         set;
      }

      /// <summary>Gets or sets the name of the field.</summary>
      /// <value>The name of the field.</value>
      public string FieldName
      {
         get;
         set;
      }

      /// <summary>Gets or sets the name of the field type.</summary>
      /// <value>The name of the field type.</value>
      public string FieldTypeName
      {
         get;
         set;
      }

      /// <summary>Gets or sets the field configuration parameters.</summary>
      /// <value>The parameters.</value>
      public FieldConfigParameters Parameters
      {
         get;
         set;
      }

      /// <summary>Gets or sets a value indicating whether this instance is a facet field.</summary>
      /// <value>
      ///   <c>true</c> if this instance is facet; otherwise, <c>false</c>.
      /// </value>
      public bool IsFacet
      {
         get
         {
            // Parameters is a flags value; every bool property below reads or writes one bit of
            // it, so setters on one property never disturb the others.
            return this.Parameters.HasFlag(FieldConfigParameters.IsFacet);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.IsFacet, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether this instance is a sortable field.</summary>
      /// <value>
      ///   <c>true</c> if this instance is sortable; otherwise, <c>false</c>.
      /// </value>
      public bool IsSortable
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.IsSortable);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.IsSortable, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether this instance is multi value, i.e. the value in Aldevel indexes is a
      /// delimited set of values rather than a single value.</summary>
      /// <value>
      ///   <c>true</c> if this instance is mutli value; otherwise, <c>false</c>.
      /// </value>
      public bool IsMultiValue
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.IsMultiValue);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.IsMultiValue, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether the field should be included in free-text queries.</summary>
      /// <value>
      ///    <c>true</c> if the field should be included in free-text queries; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool IsIncludedFreeText
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.IsIncludedFreeText);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.IsIncludedFreeText, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether this instance is a display field.</summary>
      /// <value>
      ///   <c>true</c> if this instance is display field; otherwise, <c>false</c>.
      /// </value>
      /// <remarks>
      /// Display fields are outputted as child elements with a name of @d prefixing the metadata field.  The metadata for
      /// both @name and @d.name are sent to Aldevel, at which point the <d> results can be output using CASS.
      /// </remarks>
      public bool IsDisplayField
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.IsDisplayField);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.IsDisplayField, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether the field is source-specific.</summary>
      /// <value>
      ///    <c>true</c> if the field is source-specific; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool IsSourceSpecific
      {
         get
         {
            // Until the Defined bit is set, the value comes from the global setting, so a field
            // left unset follows IndexingPreferSourceSpecificFields.
            if (!this.Parameters.HasFlag(FieldConfigParameters.IsSourceSpecificDefined))
            {
               return this.m_Settings.IndexingPreferSourceSpecificFields;
            }

            return this.Parameters.HasFlag(FieldConfigParameters.IsSourceSpecific);
         }
         set
         {
            // The Defined bit must be set as well, otherwise the getter would ignore the stored
            // value and keep returning the global setting.
            this.ModifyFieldConfigParameters(FieldConfigParameters.IsSourceSpecificDefined, true);
            this.ModifyFieldConfigParameters(FieldConfigParameters.IsSourceSpecific, value);
         }
      }

      /// <summary>Gets or sets null if the field doesn't impact the ranking, true if it should be used for ranking, or false
      /// if it should explicitly not be used for ranking.</summary>
      /// <value>
      ///    <c>null</c> if the field doesn't impact the ranking, <c>true</c> if it should be used for ranking, or <c>false</c>
      ///    if it should explicitly not be used for ranking.
      /// </value>
      public bool? UseForRanking
      {
         get
         {
            // Three states are kept in two bits: Defined clear means null, and the UseForRanking
            // bit then has no meaning.
            if (!this.Parameters.HasFlag(FieldConfigParameters.IsUseForRankingDefined))
            {
               return null;
            }

            return this.Parameters.HasFlag(FieldConfigParameters.UseForRanking);
         }

         set
         {
            if (!value.HasValue)
            {
               // Only the Defined bit is cleared; a stale UseForRanking bit may remain but is
               // ignored while undefined.
               this.ModifyFieldConfigParameters(FieldConfigParameters.IsUseForRankingDefined, false);
               return;
            }

            this.ModifyFieldConfigParameters(FieldConfigParameters.IsUseForRankingDefined, true);
            this.ModifyFieldConfigParameters(FieldConfigParameters.UseForRanking, value.Value);
         }
      }

      /// <summary>Gets or sets a value indicating whether this instance uses stemming.</summary>
      /// <value>
      ///    <c>true</c> if stemming is used; otherwise, <c>false</c>.
      /// </value>
      public bool UseStemming
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.UseStemming);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.UseStemming, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether to force using cache for computed field facet.</summary>
      /// <value>
      ///    <c>true</c> to force using cache for computed field facet, otherwise <c>false</c>.
      /// </value>
      public bool UseCacheForComputedFacet
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.UseCacheForComputedFacet);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.UseCacheForComputedFacet, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether to force using cache for nested queries.</summary>
      /// <value>
      ///    <c>true</c> to force using cache for nested queries, otherwise <c>false</c>.
      /// </value>
      /// <remarks>This flag is only applied if <see cref="UseForNestedQuery"/> is set to true.</remarks>
      public bool UseCacheForNestedQuery
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.UseCacheForNestedQuery);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.UseCacheForNestedQuery, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether to force using cache for numeric range queries.</summary>
      /// <value>
      ///    <c>true</c> to force using cache for numeric range queries, otherwise <c>false</c>.
      /// </value>
      /// <remarks>This flag is only applied if the field type is numeric real or numeric.</remarks>
      public bool UseCacheForNumericQuery
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.UseCacheForNumericQuery);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.UseCacheForNumericQuery, value);
         }
      }

      /// <summary>Gets or sets a value indicating whether to force using cache for sorts.</summary>
      /// <value>
      ///    <c>true</c> to force using cache for sorts, otherwise <c>false</c>.
      /// </value>
      /// <remarks>This flag is only applied if <see cref="UseForSort"/> is set to true.</remarks>
      public bool UseCacheForSort
      {
         get
         {
            return this.Parameters.HasFlag(FieldConfigParameters.UseCacheForSort);
         }

         set
         {
            this.ModifyFieldConfigParameters(FieldConfigParameters.UseCacheForSort, value);
         }
      }

      /// <summary>Gets or sets the sitecore format.</summary>
      /// <value>The sitecore format.</value>
      public string SitecoreFormat
      {
         set;
         get;
      }

      /// <summary>
      /// Returns whether the specified type can be converted using the field's type converter
      /// </summary>
      /// <param name="p_Type">The type to convert to.</param>
      /// <returns>True if the type can be converted to the field's return type.</returns>
      public bool CanConvertToType(Type p_Type)
      {
         // Returns false rather than throwing when either the type or the converter is null.
         return p_Type != null && this.TypeConverter != null && this.TypeConverter.CanConvertTo(p_Type);
      }

      /// <summary>
      /// Returns true if the field is valid (i.e. you can convert the input type to the return type).
      /// </summary>
      /// <returns>True if the field is valid.</returns>
      public bool IsReturnTypeValid()
      {
         return this.ReturnType != null && this.TypeConverter != null && this.TypeConverter.CanConvertTo(this.ReturnType);
      }

      /// <summary>Initializes a new instance of the <see cref="FieldConfiguration"/> class.</summary>
      public FieldConfiguration()
         : this(new AldevelSettings(new SettingsWrapper()))
      {
         s_Logger.TraceEntering("FieldConfiguration");

         // The parameterless path sets a string return type but leaves InputType null and
         // Parameters zero.
         this.ReturnType = typeof(string);
         this.TypeConverter = null;

         s_Logger.TraceExiting("FieldConfiguration");
      }

      /// <summary>Initializes a new instance of the <see cref="FieldConfiguration"/> class.</summary>
      /// <param name="p_Settings">The settings.</param>
      internal FieldConfiguration(IAldevelSettings p_Settings)
      {
         Precondition.NotNull(p_Settings, () => p_Settings);

         m_Settings = p_Settings;
      }


      /// <summary>Initializes a new instance of the <see cref="FieldConfiguration" /> class.</summary>
      /// <param name="p_Name">The name.</param>
      /// <param name="p_FieldTypeName">Name of the field type.</param>
      /// <param name="p_InputType">Type of the data inputted, default is string.</param>
      /// <param name="p_ReturnType">Type of the returned data.</param>
      /// <param name="p_TypeConverter">The type converter.</param>
      /// <param name="p_SitecoreFormat">The sitecore format.</param>
      /// <param name="p_FieldConfigParameters">The field config parameters.</param>

      public FieldConfiguration(string p_Name, string p_FieldTypeName, Type p_InputType, Type p_ReturnType, TypeConverter p_TypeConverter, string p_SitecoreFormat, FieldConfigParameters p_FieldConfigParameters)
         : this(new AldevelSettings(new SettingsWrapper()))
      {
         s_Logger.TraceEntering(".ctor");

         this.FieldName = p_Name;
         this.FieldTypeName = p_FieldTypeName;
         // A null input type defaults to string.
         this.InputType = p_InputType ?? typeof(string);
         this.ReturnType = p_ReturnType;
         this.TypeConverter = p_TypeConverter;
         this.SitecoreFormat = p_SitecoreFormat;
         // Flags are taken as given here, so IsSourceSpecific follows the global setting unless
         // IsSourceSpecificDefined is included.
         this.Parameters = p_FieldConfigParameters;
         
         s_Logger.TraceExiting(".ctor");
      }
      
      /// <summary>Initializes a new instance of the <see cref="FieldConfiguration" /> class.</summary>
      /// <param name="p_Name">The name.</param>
      /// <param name="p_FieldTypeName">Name of the field type.</param>
      /// <param name="p_InputType">Type of the data inputted, default is string.</param>
      /// <param name="p_ReturnType">Type of the returned data.</param>
      /// <param name="p_TypeConverter">The type converter.</param>
      /// <param name="p_SitecoreFormat">The sitecore format.</param>
      /// <param name="p_IsFacet">if set to <c>true</c> this field is a facet.</param>
      /// <param name="p_IsSortable">if set to <c>true</c> this field is a sortable field.</param>
      /// <param name="p_IsMultiValue">if set to <c>true</c> this field is a multi-value field.</param>
      /// <param name="p_IsFreeText">if set to <c>true</c> this field is a field that should be included in free-text queries.</param>
      /// <param name="p_IsExternal">if set to <c>true</c> this field is a field that is defined as external</param>
      /// <param name="p_IsDisplayField">if set to <c>true</c> this field should be outputted as a display field (i.e. prepend '@d' to the field name)</param>
      /// <param name="p_IsUseForRankingDefined">if set to <c>true</c> this field's Use for Ranking property is defined.</param>
      /// <param name="p_UseForRanking">if set to <c>true</c> Aldevel factors this field into search relevancy ranking.</param>
      /// <param name="p_Stemming">if set to <c>true</c> full-text queries on this field match morphological variations of the search terms.</param>
      /// <param name="p_UseCacheForComputedFacet">If set to <c>true</c> the field will force usage of cache for computed facet.</param>
      /// <param name="p_UseCacheForNestedQuery">If set to <c>true</c> the field will force usage of cache for nested queries.</param>
      /// <param name="p_UseCacheForNumericQuery">If set to <c>true</c> the field will force usage of cache for numeric range queries.</param>
      /// <param name="p_UseCacheForSort">If set to <c>true</c> the field will force usage of cache for sorts.</param>
      public FieldConfiguration(string p_Name, string p_FieldTypeName, Type p_InputType, Type p_ReturnType, TypeConverter p_TypeConverter, string p_SitecoreFormat, bool p_IsFacet = false, bool p_IsSortable = false, bool p_IsMultiValue = false, bool p_IsFreeText = false, bool p_IsExternal = false, bool p_IsDisplayField = true, bool p_IsUseForRankingDefined = false, bool p_UseForRanking = false, bool p_Stemming = false, bool p_UseCacheForComputedFacet = false, bool p_UseCacheForNestedQuery = false, bool p_UseCacheForNumericQuery = false, bool p_UseCacheForSort = false)
         : this(new AldevelSettings(new SettingsWrapper()), p_Name, p_FieldTypeName, p_InputType, p_ReturnType, p_TypeConverter, p_SitecoreFormat, p_IsFacet, p_IsSortable, p_IsMultiValue, p_IsFreeText, p_IsExternal, p_IsDisplayField, p_IsUseForRankingDefined, p_UseForRanking, p_Stemming, p_UseCacheForComputedFacet, p_UseCacheForNestedQuery, p_UseCacheForNumericQuery, p_UseCacheForSort)
      {
      }
      
      /// <summary>Initializes a new instance of the <see cref="FieldConfiguration" /> class.</summary>
      /// <param name="p_Settings">The settings.</param>
      /// <param name="p_Name">The name.</param>
      /// <param name="p_FieldTypeName">Name of the field type.</param>
      /// <param name="p_InputType">Type of the data inputted, default is string.</param>
      /// <param name="p_ReturnType">Type of the returned data.</param>
      /// <param name="p_TypeConverter">The type converter.</param>
      /// <param name="p_SitecoreFormat">The sitecore format.</param>
      /// <param name="p_IsFacet">if set to <c>true</c> this field is a facet.</param>
      /// <param name="p_IsSortable">if set to <c>true</c> this field is a sortable field.</param>
      /// <param name="p_IsMultiValue">if set to <c>true</c> this field is a multi-value field.</param>
      /// <param name="p_IsFreeText">if set to <c>true</c> this field is a field that should be included in free-text queries.</param>
      /// <param name="p_IsExternal">if set to <c>true</c> this field is a field that is defined as external</param>
      /// <param name="p_IsDisplayField">if set to <c>true</c> this field should be outputted as a display field (i.e. prepend '@d' to the field name)</param>
      /// <param name="p_IsUseForRankingDefined">if set to <c>true</c> this field's Use for Ranking property is defined.</param>      
      /// <param name="p_UseForRanking">if set to <c>true</c> Aldevel factors this field into search relevancy ranking.</param>
      /// <param name="p_Stemming">if set to <c>true</c> full-text queries on this field match morphological variations of the search terms.</param>
      /// <param name="p_UseCacheForComputedFacet">If set to <c>true</c> the field will force usage of cache for computed facet.</param>
      /// <param name="p_UseCacheForNestedQuery">If set to <c>true</c> the field will force usage of cache for nested queries.</param>
      /// <param name="p_UseCacheForNumericQuery">If set to <c>true</c> the field will force usage of cache for numeric range queries.</param>
      /// <param name="p_UseCacheForSort">If set to <c>true</c> the field will force usage of cache for sorts.</param>
      /// <param name="p_IsSourceSpecificDefined">if set to <c>true</c> this field's Source Specific property is defined.</param>
      /// <param name="p_IsSourceSpecific">if set to <c>true</c> this field's Source Specific property is enabled.</param>
      internal FieldConfiguration(IAldevelSettings p_Settings, string p_Name, string p_FieldTypeName, Type p_InputType, Type p_ReturnType, TypeConverter p_TypeConverter, string p_SitecoreFormat, bool p_IsFacet = false, bool p_IsSortable = false, bool p_IsMultiValue = false, bool p_IsFreeText = false, bool p_IsExternal = false, bool p_IsDisplayField = true, bool p_IsUseForRankingDefined = false, bool p_UseForRanking = false, bool p_Stemming = false, bool p_UseCacheForComputedFacet = false, bool p_UseCacheForNestedQuery = false, bool p_UseCacheForNumericQuery = false, bool p_UseCacheForSort = false, bool p_IsSourceSpecificDefined = false, bool p_IsSourceSpecific = false)
      {
         s_Logger.TraceEntering(".ctor");

         Precondition.NotNull(p_Settings, () => p_Settings);

         m_Settings = p_Settings;

         this.FieldName = p_Name;
         this.FieldTypeName = p_FieldTypeName;
         this.InputType = p_InputType ?? typeof(string);
         this.ReturnType = p_ReturnType;
         this.TypeConverter = p_TypeConverter;
         this.SitecoreFormat = p_SitecoreFormat;

         // Parameters is cleared first so the setters below start from no flags.
         this.Parameters = 0;

         this.IsFacet = p_IsFacet;
         this.IsSortable = p_IsSortable;
         this.IsMultiValue = p_IsMultiValue;
         this.IsIncludedFreeText = p_IsFreeText;
         this.IsDisplayField = p_IsDisplayField;
         // When ranking is not defined, p_UseForRanking is ignored and the property stays null.
         this.UseForRanking = p_IsUseForRankingDefined ? p_UseForRanking : (bool?)null;
         this.UseStemming = p_Stemming;

         this.UseCacheForComputedFacet = p_UseCacheForComputedFacet;
         this.UseCacheForNestedQuery = p_UseCacheForNestedQuery;
         this.UseCacheForNumericQuery = p_UseCacheForNumericQuery;
         this.UseCacheForSort = p_UseCacheForSort;

         // External fields are always forced to non-source-specific, overriding both the explicit
         // flags and the global preference.
         if (p_IsExternal)
         {
            this.IsSourceSpecific = false;
         }
         else if (p_IsSourceSpecificDefined)
         {
            this.IsSourceSpecific = p_IsSourceSpecific;
         }

         s_Logger.TraceExiting(".ctor");
      }

      /// <summary>Convenience method to modify the Parameters according to bool value.</summary>
      /// <param name="p_FieldConfigParameters">The field configuration parameters to change the value.</param>
      /// <param name="p_Add">if set to <c>true</c> [p_ Add].</param>
      private void ModifyFieldConfigParameters(FieldConfigParameters p_FieldConfigParameters, bool p_Add)
      {
         if (p_Add)
         {
            // Setting is additive and clearing masks out only the given bits, so a combined mask
            // affects all its bits at once.
            this.Parameters |= p_FieldConfigParameters;
         }
         else
         {
            this.Parameters &= ~p_FieldConfigParameters;
         }
      }
   }
}
