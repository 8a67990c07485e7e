namespace Aldevel.Framework.Configuration
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Xml;

   using Aldevel.Framework.Xml;

   /// <summary>
   /// Represents the configuration of the query setup.
   /// </summary>
   public class QueryConfiguration : IQueryConfiguration
   {
      /// <summary>
      /// Backing field to indicate whether the MaximumAge attribute was set in the config.
      /// </summary>
      internal bool m_IsMaximumAgeSet;

      /// <summary>
      /// Backing storage for default facet options.
      /// </summary>
      internal readonly List<FacetConfiguration> m_DefaultFacetOptions;

      /// <summary>
      /// Backing storage for the MaximumAge property.
      /// </summary>
      private TimeSpan m_MaximumAge;

      /// <summary>
      /// Last time the maximum age was reset.
      /// </summary>
      private DateTime m_MaximumAgeResetTime = DateTime.MinValue;

      /// <summary>Gets or sets a value indicating whether queries originated from QuickView should be allowed.</summary>
      /// <value>
      ///    <c>true</c> if queries originated from QuickView should be allowed; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool AllowQueriesFromQuickView
      {
         get;
         set;
      }

      /// <summary>Gets or sets the default number of results per page.</summary>
      /// <value>The default number of results per page.</value>
      public int DefaultNumberOfResults
      {
         get;
         set;
      }

      /// <summary>Gets or sets the default number of facet values.</summary>
      /// <value>The default number of facet values.</value>
      public int DefaultNumberOfFacetValues
      {
         get;
         set;
      }

      /// <summary>Gets or sets the default injection depth.</summary>
      /// <value>The default injection depth.</value>
      public int DefaultInjectionDepth
      {
         get;
         set;
      }

      /// <summary>Gets or sets a value indicating whether duplicate filtering is enabled or not.</summary>
      /// <value>
      ///    <c>true</c> if duplicate filtering is enabled; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool EnableDuplicateFiltering
      {
         get;
         set;
      }

      /// <summary>Gets or sets a value indicating whether Sitecore boosting is enabled or not.</summary>
      /// <value>
      ///    <c>true</c> if Sitecore boosting is enabled; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool EnableSitecoreBoosting
      {
         get;
         set;
      }

      /// <summary>Gets or sets the excerpt length.</summary>
      /// <value>The excerpt length.</value>
      public int ExcerptLength
      {
         get;
         set;
      }

      /// <summary>Gets or sets a value indicating whether queries are expanded.</summary>
      /// <value>
      ///    <c>true</c> if queries should be expanded; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool ExpandQueries
      {
         get;
         set;
      }

      /// <summary>Gets or sets the maximum age of the query.</summary>
      /// <value>The maximum age.</value>
      public TimeSpan MaximumAge
      {
         get
         {
            return this.GetComputedMaximumAge();
         }

         set
         {
            this.m_MaximumAge = value;
            this.m_IsMaximumAgeSet = true;
         }
      }

      /// <summary>Gets or sets a value indicating whether normalization of Sitecore boosting is enabled or not.</summary>
      /// <value>
      ///    <c>true</c> if Aldevel's native normalization is used; otherwise,
      ///    <c>false</c>.
      /// </value>
      public bool NormalizeSitecoreBoosting
      {
         get;
         set;
      }

      /// <summary>
      /// Gets a value indicating whether the MaximumAge attribute was set in the config.
      /// </summary>
      /// <value>True if the maximum age was set.</value>
      public bool IsMaximumAgeSet
      {
         get
         {
            // Also reports set while a reset is active and the regrowing age is still below the
            // configured one.
            return this.m_IsMaximumAgeSet || this.GetMaximumAgeSinceReset() < this.m_MaximumAge;
         }
      }

      /// <summary>Gets or sets the name of the query pipeline.</summary>
      /// <value>The name of the query pipeline.</value>
      public string QueryPipelineName
      {
         get;
         set;
      }

      /// <summary>Gets or sets a value indicating whether first sentences of an item will be retrieved.</summary>
      /// <value>
      ///    <c>true</c> if first sentences of an item will be retrieved; otherwise, <c>false</c>.
      /// </value>
      public bool RetrieveFirstSentences
      {
         get;
         set;
      }

      /// <summary>Gets or sets the summary length.</summary>
      /// <value>The summary length.</value>
      public int SummaryLength
      {
         get;
         set;
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="QueryConfiguration" /> class.
      /// </summary>
      public QueryConfiguration()
      {
         // Defaults used when the config omits an attribute; MaximumAge defaults to 900000 ms, 15
         // minutes.
         this.AllowQueriesFromQuickView = false;
         this.DefaultNumberOfResults = AldevelIndexConfigurationDefaultValues.DEFAULT_NUMBER_OF_RESULTS;
         this.DefaultNumberOfFacetValues = AldevelIndexConfigurationDefaultValues.DEFAULT_NUMBER_OF_FACET_VALUES;
         this.DefaultInjectionDepth = AldevelIndexConfigurationDefaultValues.DEFAULT_INJECTION_DEPTH;
         this.EnableDuplicateFiltering = false;
         this.EnableSitecoreBoosting = true;
         this.ExcerptLength = AldevelIndexConfigurationDefaultValues.DEFAULT_EXCERPT_LENGTH;
         this.ExpandQueries = true;
         this.m_MaximumAge = TimeSpan.FromMilliseconds(AldevelIndexConfigurationDefaultValues.DEFAULT_MAXIMUM_AGE);
         this.NormalizeSitecoreBoosting = true;
         this.RetrieveFirstSentences = false;
         this.SummaryLength = AldevelIndexConfigurationDefaultValues.DEFAULT_SUMMARY_LENGTH;
         this.m_DefaultFacetOptions = new List<FacetConfiguration>();
      }

      /// <summary>Adds a default facet option to the configuration.</summary>
      /// <param name="p_Options">A facet set of options.</param>
      public void AddFacetOptions(XmlNode p_Options)
      {
         if (p_Options != null)
         {
            string fieldName = p_Options.GetAttributeValue("fieldName");

            // Facet options without a fieldName are silently dropped.
            if (!string.IsNullOrEmpty(fieldName))
            {
               var options = new FacetConfiguration { FieldName = fieldName };

               int injectionDepth;
               // Attributes that are missing or not integers leave the option null, so
               // GetDefaultFacetOptions fills in the defaults at read time.
               if (int.TryParse(p_Options.GetAttributeValue("injectionDepth"), out injectionDepth))
               {
                  options.InjectionDepth = injectionDepth;
               }

               int numberOfValues;
               if (int.TryParse(p_Options.GetAttributeValue("numberOfValues"), out numberOfValues))
               {
                  options.NumberOfValues = numberOfValues;
               }

               this.m_DefaultFacetOptions.Add(options);
            }
         }
      }

      /// <summary>Gets the facet configurations.</summary>
      /// <returns>The facet configurations.</returns>
      public IEnumerable<FacetConfiguration> GetDefaultFacetOptions()
      {
         // Copies are returned, with defaults resolved on each call, so a later change to
         // DefaultInjectionDepth also applies to options already added.
         return this.m_DefaultFacetOptions.Select(option => new FacetConfiguration
         {
            FieldName = option.FieldName,
            InjectionDepth = option.InjectionDepth ?? this.DefaultInjectionDepth,
            NumberOfValues = option.NumberOfValues ?? this.DefaultNumberOfFacetValues
         }).ToArray();
      }

      /// <summary>
      /// Resets the maximum age of the query.
      /// 
      /// If the maximum age is reset, it will become 0. After X ms (X = value of MaximumAge), the maximum 
      /// age will start growing back to the default value. The longer you wait after resetting the maximum 
      /// age the closer back to the default age you will go.
      /// </summary>
      public void ResetMaximumAge()
      {
         m_MaximumAgeResetTime = DateTime.UtcNow;
      }

      /// <summary>
      /// Gets the computed maximum age. If the maximum age has been reset, the age will be computed based on the actual
      /// age since the reset time.
      /// </summary>
      /// <returns>
      /// The maximum age of the query
      /// </returns>
      private TimeSpan GetComputedMaximumAge()
      {
         if (!this.IsMaximumAgeReset())
         {
            return m_MaximumAge;
         }

         return GetMaximumAgeSinceReset();
      }

      /// <summary>
      /// Determines whether the maximum age was reset for the config.
      /// </summary>
      /// <returns>
      /// True if the maxium age was reset.
      /// </returns>
      private bool IsMaximumAgeReset()
      {
         // DateTime.MinValue marks "never reset"; once reset, the computed age is used from then
         // on.
         return m_MaximumAgeResetTime != DateTime.MinValue;
      }
      
      /// <summary>
      /// Gets the maximum age, incrementing the age from 0 for every millisecond past one maximum age after the reset time.
      /// </summary>
      /// <returns>The maximum age.</returns>
      private TimeSpan GetMaximumAgeSinceReset()
      {
         // With a 15 minute maximum, a reset gives age 0 for the first 15 minutes. After 20
         // minutes it gives 5, and from 30 minutes on it caps at 15 minutes.
         TimeSpan elapsedTime = DateTime.UtcNow - m_MaximumAgeResetTime - m_MaximumAge;
         double computedAge = 0;

         if (elapsedTime > TimeSpan.Zero)
         {
            computedAge = Math.Min(elapsedTime.TotalMilliseconds, m_MaximumAge.TotalMilliseconds);
         }

         return TimeSpan.FromMilliseconds(computedAge);
      }
   }
}
