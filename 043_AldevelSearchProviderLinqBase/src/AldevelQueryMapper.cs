namespace Aldevel.SearchProvider.LinqBase
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Reflection;

   using Aldevel.AbstractLayer.FieldManagement;
   using Aldevel.Framework;
   using Aldevel.Framework.CNL;
   using Aldevel.Framework.Configuration;
   using Aldevel.Framework.Conversion;
   using Aldevel.Framework.Databases;
   using Aldevel.Framework.Fields;
   using Aldevel.Framework.Log;
   using Aldevel.Framework.SearchService;
   using Aldevel.Framework.Templates;
   using Aldevel.Framework.Utils;
   using Aldevel.SearchProvider.LinqBase.Helper;
   using Aldevel.SearchProvider.LinqBase.Methods;
   using Aldevel.SearchProvider.LinqBase.Nodes;
   using Aldevel.SearchProvider.LinqBase.QueryUtilities;

   using Sitecore.ContentSearch.Linq;
   using Sitecore.ContentSearch.Linq.Common;
   using Sitecore.ContentSearch.Linq.Methods;
   using Sitecore.ContentSearch.Linq.Nodes;
   using Sitecore.ContentSearch.Linq.Parsing;
   using Sitecore.Diagnostics;
   using DateTimeUtilities = Aldevel.SearchProvider.LinqBase.QueryUtilities.DateTimeUtilities;

   /// <summary>
   /// The mapping class that converts a Sitecore query to a Aldevel query.
   /// </summary>
   [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.", false)]
   public class AldevelQueryMapper : QueryMapper<AldevelCompositeQuery>, IQueryMapper
   {
      private const string ALDEVEL_OR_OPERATOR = " OR ";

      private static readonly ILogger s_Logger =
         AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

      private static readonly Dictionary<ComparisonType, QueryType> s_ComparisonTypesMappings = 
         new Dictionary<ComparisonType, QueryType>
         { 
            { ComparisonType.Equal, QueryType.ExactMatch },
            { ComparisonType.GreaterThan, QueryType.GreaterThan },
            { ComparisonType.GreaterThanOrEqual, QueryType.GreaterThanOrEqual },
            { ComparisonType.LessThan, QueryType.LessThan },
            { ComparisonType.LessThanOrEqual, QueryType.LessThanOrEqual },
            { ComparisonType.Like, QueryType.FuzzyMatch },
            { ComparisonType.IsNull, QueryType.EmptyField },
            { ComparisonType.Contains, QueryType.Contains },
            { ComparisonType.StartsWith, QueryType.StartsWith },
            { ComparisonType.EndsWith, QueryType.EndsWith }
         };

      private static readonly string[] s_AscSortFilters = new[] { "|asc", "[asc]" };

      private static readonly string[] s_DescSortFilters = new[] { "|desc", "[desc]" };

      private readonly IFieldQueryTranslatorMap<IFieldQueryTranslator> m_FieldTranslators;

      private readonly IFieldNameTranslator m_FieldNameTranslator;

      private readonly IQueryHelper m_QueryHelper;

      private readonly IAldevelReflectionFactory m_ReflectionFactory;

      private readonly AldevelQueryMapperOptions m_QueryWrapperOptions;

      private readonly IAldevelIndexFieldStorageValueFormatter m_AldevelIndexFieldStorageValueFormatter;

      private readonly IFieldTypeResolver m_FieldTypeResolver;

      private readonly IDatabaseWrapper m_DatabaseWrapper;

      private readonly ITemplateManager m_TemplateManager;

      public AldevelQueryMapper(
         FieldNameTranslator p_FieldNameTranslator,
         IFieldQueryTranslatorMap<IFieldQueryTranslator> p_FieldTranslators,
         IIndexValueFormatter p_ValueFormatter,
         IQueryHelper p_QueryHelper,
         AldevelQueryMapperOptions p_QueryMapperOptions,
         IFieldTypeResolver p_FieldTypeResolver,
         IDatabaseWrapper p_DatabaseWrapper,
         ITemplateManager p_TemplateManager)
      {
         Precondition.NotNull(p_FieldNameTranslator, () => () => p_FieldNameTranslator);
         Precondition.NotNull(p_ValueFormatter, () => () => p_ValueFormatter);
         // Formatting for range and comparison values goes through the service-specific formatter
         // interface, so another formatter type fails here at construction.
         Precondition.IsTrue(
            p_ValueFormatter is IAldevelIndexFieldStorageValueFormatter,
            "The value formatter should implement the Aldevel interface.");

         Precondition.NotNull(p_QueryHelper, () => () => p_QueryHelper);
         Precondition.NotNull(p_QueryMapperOptions, () => () => p_QueryMapperOptions);
         Precondition.NotNull(p_FieldTypeResolver, () => () => p_FieldTypeResolver);
         Precondition.NotNull(p_DatabaseWrapper, () => () => p_DatabaseWrapper);
         Precondition.NotNull(p_TemplateManager, () => () => p_TemplateManager);

         // The cast gives null if the translator does not implement IFieldNameTranslator. This is
         // not checked, and field name translation would fail later.
         this.m_FieldNameTranslator = p_FieldNameTranslator as IFieldNameTranslator;

         // Field translators may be null; virtual field processing is then skipped.
         this.m_FieldTranslators = p_FieldTranslators;
         this.ValueFormatter = p_ValueFormatter;

         this.m_AldevelIndexFieldStorageValueFormatter = p_ValueFormatter as IAldevelIndexFieldStorageValueFormatter;
         this.m_QueryHelper = p_QueryHelper;

         this.m_ReflectionFactory = new AldevelReflectionFactory();
         this.m_QueryWrapperOptions = p_QueryMapperOptions;

         this.m_FieldTypeResolver = p_FieldTypeResolver;
         this.m_DatabaseWrapper = p_DatabaseWrapper;
         this.m_TemplateManager = p_TemplateManager;
      }

      /// <summary>
      /// Maps the query.
      /// </summary>
      /// <returns>The mapped query.</returns>
      public override AldevelCompositeQuery MapQuery(IndexQuery p_SitecoreQuery)
      {
         s_Logger.TraceEntering("MapQuery");
         s_Logger.Debug("Initial QueryNodes: " + this.IndexQueryToString(p_SitecoreQuery.RootNode));

         var query = new AldevelCompositeQuery { Params = new QueryParams() };

         AldevelQueryExpression expression = this.HandleGenericNode(p_SitecoreQuery.RootNode, query);
         if (expression != null)
         {
            query.Params.Expression = expression.ToString();
         }

         // An empty or null expression would not restrict anything, so "@sysuri" is used as a
         // match-everything term. The appended parameters below then always have something to
         // attach to.
         if (string.IsNullOrEmpty(query.Params.Expression))
         {
            query.Params.Expression = "@sysuri";
         }

         // A zero count means neither a Take nor an earlier setting fixed the page size. The
         // configured default is used only when it is positive; otherwise the count stays zero.
         if (query.Params.NumberOfResults == 0 && m_QueryWrapperOptions.DefaultNumberOfResults > 0)
         {
            query.Params.NumberOfResults = (uint)m_QueryWrapperOptions.DefaultNumberOfResults;
         }

         // Appended directly with no separator, so the configured text must carry its own leading
         // space or operator.
         query.Params.Expression += m_QueryWrapperOptions.AdditionalQueryParameter;

         if (m_QueryWrapperOptions.AdditionalBoostingRules != null)
         {
            // Extra ranking rules from configuration are parsed into the query after the node tree
            // has been mapped.
            AldevelQueryCreator.ParseQREs(query.Params, m_QueryWrapperOptions.AdditionalBoostingRules);            
         }

         if (m_QueryWrapperOptions.ExternalSources != null || m_QueryWrapperOptions.ExternalCollections != null)
         {
            this.AddExternalSourcesAndCollectionsToConstantExpression(
               query.Params,
               "syssource",
               m_QueryWrapperOptions.ExternalSources,
               "syscollection",
               m_QueryWrapperOptions.ExternalCollections);
         }

         s_Logger.Debug("Mapped Expression: " + query.Params.Expression);
         s_Logger.TraceExiting("MapQuery");

         return query;
      }

      /// <summary>
      /// Formats one field expression per value.
      /// </summary>
      /// <param name="p_FieldName">The field name.</param>
      /// <param name="p_FieldValue">The field values.</param>
      /// <returns>The list of field expressions.</returns>
      private List<string> FormatFieldsAndValuesExpression(string p_FieldName, IEnumerable<string> p_FieldValue)
      {
         var expressions = new List<string>();
         if (p_FieldValue != null && p_FieldValue.Any())
         {
            foreach (string value in p_FieldValue)
            {
               // Values are inserted between quotes without escaping, so a value containing a
               // double quote changes the expression.
               expressions.Add(string.Format("(@{0}=\"{1}\")", p_FieldName, value));
            }
         }

         return expressions;
      }

      /// <summary>
      /// Adds the external sources and collections to the constant expression and to the expression.
      /// </summary>
      /// <param name="p_QueryParams">The query params.</param>
      /// <param name="p_SourceFieldName">The source field name.</param>
      /// <param name="p_SourceNames">The source names.</param>
      /// <param name="p_CollectionFieldName">The collection field name.</param>
      /// <param name="p_CollectionNames">The collection names.</param>
      private void AddExternalSourcesAndCollectionsToConstantExpression(
         QueryParams p_QueryParams,
         string p_SourceFieldName,
         IEnumerable<string> p_SourceNames,
         string p_CollectionFieldName,
         IEnumerable<string> p_CollectionNames)
      {
         List<string> expressions = this.FormatFieldsAndValuesExpression(p_SourceFieldName, p_SourceNames);
         expressions.AddRange(this.FormatFieldsAndValuesExpression(p_CollectionFieldName, p_CollectionNames));

         string externalExpression = string.Join(ALDEVEL_OR_OPERATOR, expressions);
         if (!string.IsNullOrEmpty(externalExpression))
         {
            // The external clause is stored in ConstantExpression with a trailing " OR ", so any
            // text appended later is OR-ed with the external sources instead of AND-ed. It is
            // appended, so an existing constant expression is kept in front of it.
            p_QueryParams.ConstantExpression = p_QueryParams.ConstantExpression + externalExpression + ALDEVEL_OR_OPERATOR;
            // For sources "a" and collection "b", an expression "E" becomes "(E OR
            // (@syssource="a") OR (@syscollection="b"))". The group widens the match to
            // the external content. This runs after AdditionalQueryParameter has been
            // appended, so that parameter is part of E.
            string expandedExpression = p_QueryParams.Expression + ALDEVEL_OR_OPERATOR + externalExpression;
            p_QueryParams.Expression = string.Format("({0})", expandedExpression);
         }
      }

      #region Protected Methods

      /// <summary>
      /// Handles AldevelBoostNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The AldevelBoostNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelBoostNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // The predicate only feeds a ranking rule. It never filters results; only the source node
         // is returned as the filter expression.
         AldevelQueryExpression predicate = this.HandleGenericNode(p_Node.PredicateNode, p_QueryParams);
         AldevelQueryCreator.CreateQRE(p_QueryParams.Params, predicate, p_Node.Modifier);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles AdvancedExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The AldevelAdvancedExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelAdvancedExpressionNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // Throws NullReferenceException if the inner node type is unsupported, because
         // HandleGenericNode returns null in that case.
         var advancedExpression = HandleGenericNode(p_Node.ExpressionNode, p_QueryParams).ToString();
         // Repeated advanced expressions accumulate, joined by a space.
         p_QueryParams.Params.AdvancedExpression = StringUtilities.SafeJoin(" ", new[] { p_QueryParams.Params.AdvancedExpression, advancedExpression });
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles ConstantExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The AldevelConstantExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelConstantExpressionNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         string constantExpression = HandleGenericNode(p_Node.ExpressionNode, p_QueryParams).ToString();
         p_QueryParams.Params.ConstantExpression = StringUtilities.SafeJoin(" ", new[] { p_QueryParams.Params.ConstantExpression, constantExpression });
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles InNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The AldevelInNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelInNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         AldevelQueryExpression predicate = this.HandleGenericNode(p_Node.PredicateNode, p_QueryParams);
         return new AldevelNestedQueryExpression(p_Node.Outfield, p_Node.Infield, predicate);
      }

      /// <summary>
      /// Handles PhoneticNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The PhoneticNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelPhoneticNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode leftNode = this.m_QueryHelper.GetFieldNode(p_Node);
         ConstantNode rightNode = this.m_QueryHelper.GetValueNode(p_Node, leftNode.FieldType);

         return AldevelQueryCreator.GetExpression(leftNode.FieldKey, rightNode.Value.ToString(), rightNode.Type, QueryType.PhoneticMatch);
      }

      /// <summary>
      /// Handles ContainsKeywordNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The ContainsKeywordNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelContainsKeywordNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode leftNode = this.m_QueryHelper.GetFieldNode(p_Node);
         ConstantNode rightNode = this.m_QueryHelper.GetValueNode(p_Node, leftNode.FieldType);
         return AldevelQueryCreator.GetExpression(leftNode.FieldKey, rightNode.Value.ToString(), rightNode.Type, QueryType.Equal);
      }

      /// <summary>
      /// Handles ExactMatchNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The ExactMatchNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelExactMatchNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode leftNode = this.m_QueryHelper.GetFieldNode(p_Node);
         ConstantNode rightNode = this.m_QueryHelper.GetValueNode(p_Node, leftNode.FieldType);
         return AldevelQueryCreator.GetExpression(leftNode.FieldKey, rightNode.Value.ToString(), rightNode.Type, QueryType.ExactMatch);
      }

      /// <summary>
      /// Handles TakeNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The TakeNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(TakeNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // Keeps the smallest Take seen. For example, Take(20) followed by Take(5) leaves a count
         // of 5. The count is cast to uint, so a negative Take becomes a very large value.
         if (p_QueryParams.Params.NumberOfResults == 0 || p_QueryParams.Params.NumberOfResults > (uint)p_Node.Count)
         {
            p_QueryParams.Params.NumberOfResults = (uint)p_Node.Count;
         }

         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles SkipNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The SkipNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(SkipNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // Skips add up across nested nodes. For example, Skip(10) and then Skip(5) gives a first
         // result of 15.
         p_QueryParams.Params.FirstResult += p_Node.Count;
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles CastNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The CastNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(CastNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles OrderByNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The OrderByNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(OrderByNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         var orderByNode = this.AdjustOrderByNodeAccordingToFilters(p_Node);

         var sortBy = new FieldSortBy(orderByNode.Field, orderByNode.SortDirection == SortDirection.Ascending);
         // The tree is walked from the outermost call inward, so the last OrderBy written in the
         // query is reached first. Inserting at index 0 means the first-written OrderBy ends up as
         // the primary sort key.
         p_QueryParams.Params.SortByCriteria.Insert(0, sortBy);

         return this.HandleGenericNode(orderByNode.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles EqualNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The EqualNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(EqualNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         AldevelQueryExpression convertedExpression;
         if (this.TryConvertIntervalToBetweenExpression(p_Node, p_QueryParams, out convertedExpression))
         {
            return convertedExpression;
         }

         return this.ProcessBinaryExpression(p_Node, ComparisonType.Equal, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles NotEqualNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The NotEqualNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(NotEqualNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.ProcessBinaryExpression(p_Node, ComparisonType.Equal, AldevelOperatorEnum.Not);
      }

      /// <summary>
      /// Handles LessThanNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The LessThanNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(LessThanNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.ProcessBinaryExpression(p_Node, ComparisonType.LessThan, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles LessThanOrEqualNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The LessThanOrEqualNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(LessThanOrEqualNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.ProcessBinaryExpression(p_Node, ComparisonType.LessThanOrEqual, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles LikeNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The LikeNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(LikeNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode leftNode = this.m_QueryHelper.GetFieldNode(p_Node);
         ConstantNode rightNode = this.m_QueryHelper.GetValueNode(p_Node, leftNode.FieldType);
         return AldevelQueryCreator.GetExpression(leftNode.FieldKey, rightNode.Value.ToString(), rightNode.Type, QueryType.FuzzyMatch);
      }

      /// <summary>
      /// Handles MatchesNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The MatchesNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(MatchesNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode leftNode = this.m_QueryHelper.GetFieldNode(p_Node);
         ConstantNode rightNode = this.m_QueryHelper.GetValueNode(p_Node, leftNode.FieldType);

         return AldevelQueryCreator.GetExpression(leftNode.FieldKey, rightNode.Value.ToString(), rightNode.Type, QueryType.RegexMatch);
      }

      /// <summary>
      /// Handles WildcardMatchNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The WildcardMatchNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(WildcardMatchNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode leftNode = this.m_QueryHelper.GetFieldNode(p_Node);
         ConstantNode rightNode = this.m_QueryHelper.GetValueNode(p_Node, leftNode.FieldType);
         return AldevelQueryCreator.GetExpression(leftNode.FieldKey, rightNode.Value.ToString(), rightNode.Type, QueryType.WildCardMatch);
      }

      /// <summary>
      /// Handles GreaterThanNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The GreaterThanNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(GreaterThanNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.ProcessBinaryExpression(p_Node, ComparisonType.GreaterThan, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles GreaterThanOrEqualNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The GreaterThanOrEqualNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(GreaterThanOrEqualNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.ProcessBinaryExpression(p_Node, ComparisonType.GreaterThanOrEqual, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles BoostNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The BoostNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(BoostNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // The operand is translated twice, once for the ranking rule and once for the filter. Any
         // side effects on the query params, such as facets, paging or ScalarMethod, are applied
         // twice. The boost is truncated to an int, so a boost of 2.7 becomes 2.
         AldevelQueryCreator.CreateQRE(p_QueryParams.Params, this.HandleGenericNode(p_Node.Operand, p_QueryParams), (int)p_Node.Boost);
         return this.HandleGenericNode(p_Node.Operand, p_QueryParams);
      }

      /// <summary>
      /// Handles GetResultsNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The GetResultsNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(GetResultsNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new GetResultsMethod(p_Node.Options);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles AldevelQueryResultsNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The AldevelQueryResultsNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AldevelQueryResultsNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new GetAldevelQueryResultsMethod();
         p_QueryParams.Params.EnableDidYouMean = p_Node.AldevelQueryResultsOptions.EnableDidYouMean;
         p_QueryParams.Params.Debug = p_Node.AldevelQueryResultsOptions.EnableDebug;
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles GetFacetsNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The GetFacetsNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(GetFacetsNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new GetFacetsMethod();
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles AnyExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The AnyExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AnyNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new AnyMethod();
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles AllExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The AllExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AllNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new AllMethod();
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles SingleExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The SingleExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(SingleNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new SingleMethod(p_Node.AllowDefaultValue);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles SelectNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The SelectNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(SelectNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new SelectMethod(p_Node.Lambda, p_Node.FieldNames);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles CountNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The CountNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(CountNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new CountMethod(p_Node.IsLongCount);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles FirstExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The FirstExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(FirstNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new FirstMethod(p_Node.AllowDefaultValue);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles LastExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The LastExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(LastNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new LastMethod(p_Node.AllowDefaultValue);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles ElementAtExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The ElementAtExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(ElementAtNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         p_QueryParams.ScalarMethod = new ElementAtMethod(p_Node.Index, p_Node.AllowDefaultValue);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles MaxExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The MaxExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(MaxNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode fieldNode;
         // Only a direct field selector is supported; any other selector shape throws.
         if (p_Node.SourceNode is FieldNode)
         {
            fieldNode = (FieldNode)p_Node.SourceNode;
         }
         else
         {
            throw new NotSupportedException("Max method must specify a field." + p_Node.SourceNode.NodeType);
         }

         p_QueryParams.ScalarMethod = new MaxMethod(p_Node.AllowDefaultValue);

         // Max is computed as an aggregate over a group on "@sysuri" limited to one value. The
         // predicate node, not the source node, gives the filter.
         var groupByField = new GroupByField
         {
            ComputedFields = new List<ComputedField> { new ComputedField { FieldName = fieldNode.FieldKey, Operation = ComputedFieldOperation.Maximum } },
            FieldName = "@sysuri",
            MaximumNumberOfValues = 1
         };

         p_QueryParams.Params.GroupByFields.Add(groupByField);

         return this.HandleGenericNode(p_Node.PredicateNode, p_QueryParams);
      }
      
      /// <summary>
      /// Handles MinExpressionNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The MinExpressionNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(MinNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         FieldNode fieldNode;
         if (p_Node.SourceNode is FieldNode)
         {
            fieldNode = (FieldNode)p_Node.SourceNode;
         }
         else
         {
            throw new NotSupportedException("Min method must specify a field." + p_Node.SourceNode.NodeType);
         }

         p_QueryParams.ScalarMethod = new MinMethod(p_Node.AllowDefaultValue);

         var groupByField = new GroupByField
         {
            ComputedFields = new List<ComputedField> { new ComputedField { FieldName = fieldNode.FieldKey, Operation = ComputedFieldOperation.Minimum } },
            FieldName = "@sysuri",
            MaximumNumberOfValues = 1
         };

         p_QueryParams.Params.GroupByFields.Add(groupByField);

         return this.HandleGenericNode(p_Node.PredicateNode, p_QueryParams);
      }
      
      /// <summary>
      /// Handles WhereNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The WhereNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(WhereNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         var expression = new AldevelQueryExpression();
         var predicate = this.HandleGenericNode(p_Node.PredicateNode, p_QueryParams);
         var source = this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);

         // The source is added before the predicate so that outer filters come first in the
         // combined expression. The null checks let unsupported or empty branches drop out without
         // producing an empty operand.
         if (predicate != null && source != null)
         {
            expression.AddExpression(source);
            expression.AddExpression(predicate);
            return expression;
         }

         if (predicate != null && source == null)
         {
            return predicate;
         }

         if (predicate == null && source != null)
         {
            return source;
         }

         return null;
      }

      /// <summary>
      /// Handles FacetOnNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The FacetOnNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(FacetOnNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         string sitecoreFieldName = m_FieldNameTranslator.TranslateToSitecoreFormat(p_Node.Field);
         // Per-field facet settings are matched by field name without regard to case. Missing
         // values fall back to the global defaults.
         FacetConfiguration defaultFacetConfiguration =
            m_QueryWrapperOptions.DefaultFacetOptions.FirstOrDefault(
               options => StringUtilities.EqualsIgnoreCase(options.FieldName, sitecoreFieldName))
            ?? new FacetConfiguration();

         GroupByField groupByField = new GroupByField
         {
            FieldName = p_Node.Field,
            MaximumNumberOfValues = defaultFacetConfiguration.NumberOfValues ?? m_QueryWrapperOptions.DefaultNumberOfFacetValues,
            InjectionDepth = defaultFacetConfiguration.InjectionDepth ?? m_QueryWrapperOptions.DefaultFacetInjectionDepth
         };

         // Only a positive minimum overrides the setting, and it applies query-wide to all facets.
         // The last facet that sets one wins.
         if (p_Node.MinimumNumberOfDocuments > 0)
         {
            p_QueryParams.Params.MinimumNumberOfFacetValueOccurrences = p_Node.MinimumNumberOfDocuments;
         }

         if (p_Node.FilterValues != null && p_Node.FilterValues.Any())
         {
            foreach (string value in p_Node.FilterValues)
            {
               // Blank values are skipped so that they do not become allowed values that match
               // nothing.
               if (!string.IsNullOrWhiteSpace(value))
               {
                  groupByField.AllowedValues.Add(value);
               }
            }
         }

         p_QueryParams.Params.GroupByFields.Add(groupByField);
         return this.HandleGenericNode(p_Node.SourceNode, p_QueryParams);
      }

      /// <summary>
      /// Handles NegateNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The NegateNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(NegateNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         var expression = new AldevelQueryExpression(AldevelOperatorEnum.Not);
         expression.AddExpression(this.HandleGenericNode(p_Node.Operand, p_QueryParams));
         return expression;
      }

      /// <summary>
      /// Handles NotNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The NotNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(NotNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         var expression = new AldevelQueryExpression(AldevelOperatorEnum.Not);
         expression.AddExpression(this.HandleGenericNode(p_Node.Operand, p_QueryParams));
         return expression;
      }

      /// <summary>
      /// Handles BetweenNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The BetweenNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(BetweenNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         var valueType = typeof(int);
         object from = p_Node.From;
         object to = p_Node.To;
         AldevelQueryExpression result;
         object convertedFrom, convertedTo;

         // Dates are detected only when both the field's type is a date type and both bounds
         // parse. Otherwise the range is sent with the int type, even for non-numeric values.
         if (m_FieldTypeResolver.IsDateType(this.FindFieldTypeByName(p_Node.Field)) &&
             this.TryFormatToDate(p_Node.From, out convertedFrom) && 
             this.TryFormatToDate(p_Node.To, out convertedTo))
         {
            from = convertedFrom;
            to = convertedTo;
            valueType = typeof(DateTime);
         }

         if (p_Node.Inclusion == Inclusion.Both)
         {
            object formattedFrom = this.FormatValueForIndexQuery(from);
            object formattedTo = this.FormatValueForIndexQuery(to);
            // An inclusive range is written as "from..to". For example, 1 and 10 become "1..10".
            result = AldevelQueryCreator.GetExpression(p_Node.Field, string.Concat(formattedFrom, "..", formattedTo), valueType, QueryType.Range);
         }
         else
         {
            // Exclusive bounds are rebuilt as an inclusive range minus equality on the excluded
            // ends. This relies on CreateExclusiveBetweeNode always producing Inclusion.Both for
            // the range part, so it does not recurse again.
            result = this.HandleGenericNode(this.CreateExclusiveBetweeNode(p_Node, valueType), p_QueryParams);
         }

         return result;
      }

      /// <summary>
      /// Handles FieldNode instances in the node tree.
      /// </summary>
      /// <param name="p_Node">The FieldNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(FieldNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // A bare field node becomes an empty-value test on that field.
         return AldevelQueryCreator.GetExpression(p_Node.FieldKey, string.Empty, p_Node.FieldType, QueryType.EmptyFieldValue);
      }

      /// <summary>
      /// Handles ConstantNode instances in the node tree.
      /// </summary>
      /// <param name="p_Node">The ConstantNode.</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(ConstantNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return AldevelQueryCreator.GetExpression(string.Empty, this.m_QueryHelper.GetStringValue(p_Node), p_Node.Type, QueryType.EmptyField, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles FilterNode instances in the node tree.
      /// </summary>
      /// <param name="p_Node">The FilterNode.</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(FilterNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.HandleNode(new WhereNode(p_Node.SourceNode, p_Node.PredicateNode), p_QueryParams);
      }

      /// <summary>
      /// Handles AndNode instances in the node tree.
      /// </summary>
      /// <param name="p_Node">The AndNode.</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(AndNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         var expression = new AldevelQueryExpression(AldevelOperatorEnum.And);
         expression.AddExpression(this.HandleGenericNode(p_Node.LeftNode, p_QueryParams));
         expression.AddExpression(this.HandleGenericNode(p_Node.RightNode, p_QueryParams));
         return expression;
      }

      /// <summary>
      /// Handles ContainsNode instances in the node tree.
      /// </summary>
      /// <param name="p_Node">The ContainsNode.</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(ContainsNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         ConstantNode rightNode = this.m_QueryHelper.GetValueNode<string>(p_Node);
         AldevelQueryExpression expression = null;
         // A non-string value yields null, so the condition is dropped from the Where expression.
         if (rightNode.Value is string)
         {
            expression = this.ProcessBinaryExpression(p_Node, ComparisonType.Contains, AldevelOperatorEnum.And);
         }

         return expression;
      }

      /// <summary>
      /// Handles StartsWithNode instances in the node tree.
      /// </summary>
      /// <param name="p_Node">The StartsWithNode.</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(StartsWithNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.ProcessBinaryExpression(p_Node, ComparisonType.StartsWith, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles EndsWithNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The EndsWithNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(EndsWithNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         return this.ProcessBinaryExpression(p_Node, ComparisonType.EndsWith, AldevelOperatorEnum.And);
      }

      /// <summary>
      /// Handles MatchAllNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The MatchAllNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(MatchAllNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // Match-all produces an empty expression, which restricts nothing.
         return new AldevelQueryExpression();
      }

      /// <summary>
      /// Handles MatchNoneNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The MatchNoneNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(MatchNoneNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         // No document lacks "@sysuri", so this excludes every document.
         var expression = new AldevelQueryExpression(AldevelOperatorEnum.Not);
         expression.AddExpression("@sysuri");
         return expression;
      }

      /// <summary>
      /// Handles OrNode instances in the node tree
      /// </summary>
      /// <param name="p_Node">The OrNode</param>
      /// <param name="p_QueryParams">The query params.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleNode(OrNode p_Node, AldevelCompositeQuery p_QueryParams)
      {
         var expression = new AldevelQueryExpression(AldevelOperatorEnum.Or);
         expression.AddExpression(this.HandleGenericNode(p_Node.LeftNode, p_QueryParams));
         expression.AddExpression(this.HandleGenericNode(p_Node.RightNode, p_QueryParams));
         return expression;
      }

      /// <summary>
      /// Handles the generic node.
      /// </summary>
      /// <param name="p_CurrentNode">The current node.</param>
      /// <param name="p_QueryParams">The query params object.</param>
      /// <returns>The expression.</returns>
      protected virtual AldevelQueryExpression HandleGenericNode(QueryNode p_CurrentNode, AldevelCompositeQuery p_QueryParams)
      {
         s_Logger.TraceEntering("HandleGenericNode");
         s_Logger.Debug("Handling node : {0}", p_CurrentNode.NodeType, p_CurrentNode);

         AldevelQueryExpression queryExpression = null;
         // Dispatch is by reflection on the runtime node type, so a subclass adds support for a
         // node by declaring a non-public HandleNode overload taking that exact node type and
         // AldevelCompositeQuery. The match is on the exact parameter type, so an overload for a
         // base node type is not picked for its subclasses. An unmatched node type logs a warning
         // and yields null instead of throwing, so callers must tolerate null.
         MethodInfo handleNodeMethod = m_ReflectionFactory.GetNonPublicMethod(this.GetType(), "HandleNode", new[] { p_CurrentNode.GetType(), typeof(AldevelCompositeQuery) });
         if (handleNodeMethod == null)
         {
            s_Logger.Warn(string.Format("The query node type '{0}' is not supported in this context.", p_CurrentNode.NodeType));
         }
         else
         {
            // Exceptions thrown inside a handler arrive wrapped in TargetInvocationException
            // because the call goes through MethodInfo.Invoke.
            queryExpression = (AldevelQueryExpression)handleNodeMethod.Invoke(this, new object[] { p_CurrentNode, p_QueryParams });
         }

         s_Logger.Debug("Returning expression string : {0}", queryExpression);
         s_Logger.TraceExiting("HandleGenericNode");

         return queryExpression;
      }

      /// <summary>
      /// Converts a <see cref="T:Sitecore.ContentSearch.Linq.Common.ComparisonType"/> to a <see cref="QueryType"/>.
      /// </summary>
      /// <param name="p_Comparison">The <see cref="T:Sitecore.ContentSearch.Linq.Common.ComparisonType"/>.</param>
      /// <returns>The <see cref="QueryType"/>.</returns>
      protected virtual QueryType ConvertComparisonTypeToQueryType(ComparisonType p_Comparison)
      {
         QueryType queryType;
         // Unmapped comparison types fall back to EmptyField instead of throwing.
         if (!s_ComparisonTypesMappings.TryGetValue(p_Comparison, out queryType))
         {
            queryType = QueryType.EmptyField;
         }

         return queryType;
      }

      /// <summary>
      /// Adjusts the specified node's sort direction if the Sitecore field name contains a filter.
      /// </summary>
      /// <param name="p_Node">The order by node.</param>
      /// <returns>Returns a new node if the sort direction must be adjusted. Otherwise, the original node is returned.</returns>
      private OrderByNode AdjustOrderByNodeAccordingToFilters(OrderByNode p_Node)
      {
         OrderByNode sortNode = p_Node;
         string translatedField = m_FieldNameTranslator.TranslateToSitecoreFormat(p_Node.Field);
         string translatedFieldWithoutFilter = "";

         // Descending suffixes are checked before ascending ones. The field name is compared after
         // translation to the content system's format, so "price|desc" sorts "price" descending.
         // On a match the node is rebuilt with the suffix removed and the name translated back.
         if (s_DescSortFilters.Any(filter => DoTranslatedFieldContainFilter(filter, translatedField, out translatedFieldWithoutFilter)))
         {
            sortNode = new OrderByNode(p_Node.SourceNode, translatedFieldWithoutFilter, p_Node.FieldType, SortDirection.Descending);
         }
         else if (s_AscSortFilters.Any(filter => DoTranslatedFieldContainFilter(filter, translatedField, out translatedFieldWithoutFilter)))
         {
            sortNode = new OrderByNode(p_Node.SourceNode, translatedFieldWithoutFilter, p_Node.FieldType, SortDirection.Ascending);
         }

         return sortNode;
      }

      /// <summary>
      /// Creates a BetweenNode that exclude <para>from</para> and <para>to</para>.
      /// </summary>
      /// <param name="p_Node">The BetweenNode.</param>
      /// <param name="p_ValueType">The Type of the BetweenNode's <para>from</para> and <para>to</para> values.</param>
      /// <returns>A BetweenNode that exclude <para>from</para> and <para>to</para>.</returns>
      private QueryNode CreateExclusiveBetweeNode(BetweenNode p_Node, Type p_ValueType)
      {
         var initialBetweenNode = new BetweenNode(p_Node.Field, p_Node.From, p_Node.To, Inclusion.Both);
         // The field type is fixed to string here, while the value type comes from the caller's
         // range.
         QueryNode leftNode = new EqualNode(new FieldNode(p_Node.Field, typeof(string)), new ConstantNode(p_Node.From, p_ValueType));
         QueryNode rightNode = new EqualNode(new FieldNode(p_Node.Field, typeof(string)), new ConstantNode(p_Node.To, p_ValueType));
         QueryNode innerNode;

         // Inclusion.Start keeps the start, so only the end value is excluded, and Inclusion.End
         // does the reverse. Any other value excludes both ends.
         if (p_Node.Inclusion == Inclusion.Start)
         {
            innerNode = rightNode;
         }
         else if (p_Node.Inclusion == Inclusion.End)
         {
            innerNode = leftNode;
         }
         else
         {
            innerNode = new OrNode(leftNode, rightNode);
         }

         var negatedInnerNode = new NotNode(innerNode);
         return new AndNode(initialBetweenNode, negatedInnerNode);
      }

      /// <summary>
      /// Determines if the specified translated field contains the filter specified.
      /// </summary>
      /// <param name="p_Filter">The filter.</param>
      /// <param name="p_TranslatedField">The translated field.</param>
      /// <param name="p_FieldWithoutFilter">When this method returns, contains the field without the filter defined by <paramref name="p_Filter"/>.If the field did not contain the filter, this field contains the specified <paramref name="p_TranslatedField"/>. This parameter is passed uninitialized.</param>
      /// <returns><c>true</c> if the specified translated field contains the filter; otherwise, <c>false</c>.</returns>
      private bool DoTranslatedFieldContainFilter(string p_Filter, string p_TranslatedField, out string p_FieldWithoutFilter)
      {
         p_FieldWithoutFilter = p_TranslatedField;

         if (p_TranslatedField.EndsWith(p_Filter, StringComparison.OrdinalIgnoreCase))
         {
            p_FieldWithoutFilter = m_FieldNameTranslator.TranslateToAldevelFormat(StringUtilities.RemoveAtEnd(p_TranslatedField, p_Filter));
         }

         // A change in the name signals that the suffix was present. If removing the suffix and
         // translating back gives the same text, it is treated as no match.
         return !string.Equals(p_TranslatedField, p_FieldWithoutFilter);
      }

      /// <summary>
      /// Finds the type of a Aldevel field.
      /// </summary>
      /// <param name="p_AldevelFieldName">The Aldevel field name.</param>
      /// <returns>The type of the Aldevel field. If no type is associated with the field, the method returns null.</returns>
      private string FindFieldTypeByName(string p_AldevelFieldName)
      {
         string sitecoreFieldName = this.m_FieldNameTranslator.TranslateToSitecoreFormat(p_AldevelFieldName);
         return this.m_FieldTypeResolver.FindFieldTypeByName(
            this.m_DatabaseWrapper, this.m_TemplateManager, sitecoreFieldName);
      }
      
      /// <summary>
      /// Formats the value for index query.
      /// </summary>
      /// <param name="p_Value">The value to format.</param>
      /// <returns>The value after being formatted by the formatter.</returns>
      private string FormatValueForIndexQuery(object p_Value)
      {
         string result = this.m_AldevelIndexFieldStorageValueFormatter.FormatValueForIndexStorage(p_Value).ToString();
         if (p_Value is DateTime)
         {
            // For DateTime values the trailing 'Z' from the stored format is dropped so that the
            // value matches the query date syntax.
            result = result.TrimEnd('Z');
         }

         return result;
      }

      private string IndexQueryToString(QueryNode p_CurrentNode)
      {
         // An And node and everything below it are left out of this debug text.
         if (p_CurrentNode.NodeType == QueryNodeType.And)
         {
            return string.Empty;
         }

         string val = p_CurrentNode.NodeType.ToString();
         switch (p_CurrentNode.NodeType)
         {
            case QueryNodeType.Field:
               val += " \"" + ((FieldNode)p_CurrentNode).FieldKey + "\"";
               break;
            case QueryNodeType.Constant:
               val += " \"" + ((ConstantNode)p_CurrentNode).Value + "\"";
               break;
            case QueryNodeType.Skip:
               val += " " + ((SkipNode)p_CurrentNode).Count;
               break;
            case QueryNodeType.Take:
               val += " " + ((TakeNode)p_CurrentNode).Count;
               break;
            case QueryNodeType.FacetOn:
               val += " \"" + ((FacetOnNode)p_CurrentNode).Field + "\"";
               val += " \"" + ((FacetOnNode)p_CurrentNode).MinimumNumberOfDocuments + "\"";
               val += " \"" + string.Join(", ", ((FacetOnNode)p_CurrentNode).FilterValues ?? new[] { "null" }) + "\"";
               break;
            default:
               s_Logger.Debug("Unhandled QueryNodeType case: '{0}'.", p_CurrentNode.NodeType);
               break;
         }

         val += " ( ";
         foreach (QueryNode node in p_CurrentNode.SubNodes)
         {
            val += this.IndexQueryToString(node);
         }

         return val + " ) ";
      }

      /// <summary>
      /// Processes the binary expression.
      /// </summary>
      /// <param name="p_BinaryNode">The binary node.</param>
      /// <param name="p_ComparisonType">Type of the comparison.</param>
      /// <param name="p_Operator">The operator.</param>
      /// <returns>The expression.</returns>
      private AldevelQueryExpression ProcessBinaryExpression(BinaryNode p_BinaryNode, ComparisonType p_ComparisonType, AldevelOperatorEnum p_Operator)
      {
         s_Logger.TraceEntering("ProcessBinaryExpression");

         var leftNode = this.m_QueryHelper.GetFieldNode(p_BinaryNode);

         ConstantNode rightNode = p_BinaryNode.RightNode as ConstantNode;
         // A null constant is replaced by an empty string of the field's type, so "== null"
         // becomes a comparison against an empty value instead of failing in value extraction.
         rightNode = rightNode != null && rightNode.Value == null 
            ? new ConstantNode(string.Empty, leftNode.FieldType) 
            : this.m_QueryHelper.GetValueNode(p_BinaryNode, leftNode.FieldType);

         if (m_FieldTranslators != null)
         {
            // A field translator that yields comparisons takes over the whole comparison. If it
            // yields an empty result, normal processing continues.
            var expression = this.ProcessVirtualField(leftNode, rightNode, p_ComparisonType);
            if (expression != null && !expression.IsEmpty)
            {
               return expression;
            }
         }

         Type valueType = rightNode.Type;
         object formattedValue = rightNode.Value;
         object formattedDate;
         if (m_FieldTypeResolver.IsDateType(this.FindFieldTypeByName(leftNode.FieldKey)) &&
             this.TryFormatToDate(rightNode.Value, out formattedDate))
         {
            formattedValue = formattedDate;
            valueType = typeof(DateTime);
         }

         string result = this.FormatValueForIndexQuery(formattedValue);
         s_Logger.TraceExiting("ProcessBinaryExpression");

         // NotEqual reuses the Equal query type with the Not operator.
         return AldevelQueryCreator.GetExpression(leftNode.FieldKey, result, valueType, this.ConvertComparisonTypeToQueryType(p_ComparisonType), p_Operator);
      }

      /// <summary>
      /// Processes a virtual field query.
      /// </summary>
      /// <param name="p_Field">The field.</param>
      /// <param name="p_Constant">The constant.</param>
      /// <param name="p_ComparisonType">Type of the comparison.</param>
      /// <returns>The expression.</returns>
      private AldevelQueryExpression ProcessVirtualField(FieldNode p_Field, ConstantNode p_Constant, ComparisonType p_ComparisonType)
      {
         s_Logger.TraceEntering("ProcessVirtualField");
         Assert.IsNotNull(m_FieldTranslators, "Index FieldTranslators should not be null in method ProcessVirtualField.");

         var aldevelExpression = new AldevelQueryExpression();
         string fieldName = m_FieldNameTranslator.TranslateToSitecoreFormat(p_Field.FieldKey);
         var fieldTranslator = m_FieldTranslators.GetTranslator(fieldName);
         if (fieldTranslator != null)
         {
            var virtualExpressionParseResult = fieldTranslator.TranslateFieldQuery(
               fieldName, 
               p_Constant.Value, 
               p_ComparisonType, 
               m_FieldNameTranslator as FieldNameTranslator);

            foreach (var expression in virtualExpressionParseResult.FieldComparisons)
            {
               // Each virtual comparison uses the original constant's type and the same comparison
               // type. The comparisons are combined with And.
               aldevelExpression.AddExpression(AldevelQueryCreator.GetExpression(
                  expression.Item1, 
                  expression.Item2.ToString(), 
                  p_Constant.Type, 
                  this.ConvertComparisonTypeToQueryType(p_ComparisonType), 
                  AldevelOperatorEnum.And));
            }
         }

         s_Logger.TraceExiting("ProcessVirtualField");
         return aldevelExpression;
      }

      /// <summary>
      /// Tries to format the value to Aldevel date.
      /// </summary>
      /// <param name="p_PossibleDate">The possible date.</param>
      /// <param name="p_FormattedDate">The formatted date (output). If the parsing failed, this parameter returns the original value of <para>p_PossibleDate</para>.</param>
      /// <returns>True if the parsing succeeded. Otherwise, false.</returns>
      private bool TryFormatToDate(object p_PossibleDate, out object p_FormattedDate)
      {
         p_FormattedDate = p_PossibleDate;

         bool formattingSucceeded = false;
         string dateValue;
         // Only strings that TryTrimSurroundingBrackets accepts are treated as dates. A value
         // already in the service's date format is kept; otherwise a conversion from the content
         // system's date format is tried. When neither works, the original value is returned in
         // the out parameter.
         if (p_PossibleDate is string && DateTimeUtilities.TryTrimSurroundingBrackets((string)p_PossibleDate, out dateValue))
         {
            if (DateTimeUtilities.IsAldevelDateTimeFormat(dateValue))
            {
               p_FormattedDate = dateValue;
               formattingSucceeded = true;
            }
            else
            {
               string convertedDate;
               if (DateTimeUtilities.TryConvertSitecoreDateTimeToAldevelFormat(dateValue, out convertedDate))
               {
                  p_FormattedDate = convertedDate;
                  formattingSucceeded = true;
               }
            }
         }

         if (!formattingSucceeded)
         {
            s_Logger.Debug("Unable to format date value: \"{0}\".", p_PossibleDate);
         }

         return formattingSucceeded;
      }

      /// <summary>
      /// Tries to convert an EqualNode containing an interval (prefixed by X) in a between expression.
      /// </summary>
      /// <param name="p_Node">The EqualNode that may contain an interval.</param>
      /// <param name="p_Query">The query.</param>
      /// <param name="p_ConvertedExpression">When this method returns, contains the Aldevel equivalent expression of p_Node. This parameter is passed uninitialized.</param>
      /// <returns>True if the conversion succeeded; otherwise, false.</returns>
      private bool TryConvertIntervalToBetweenExpression(EqualNode p_Node, AldevelCompositeQuery p_Query, out AldevelQueryExpression p_ConvertedExpression)
      {
         var isConverted = false;
         p_ConvertedExpression = null;

         FieldNode fieldNode = p_Node.LeftNode as FieldNode;
         ConstantNode constantNode = p_Node.RightNode as ConstantNode;

         string betweenNodeFrom;
         string betweenNodeTo;
         // Only a field compared to a string that parses as an interval is turned into an
         // inclusive range. Anything else falls back to plain equality.
         if (fieldNode != null && constantNode != null && constantNode.Value is string 
             && DateTimeUtilities.TryParseSitecoreInterval((string)constantNode.Value, out betweenNodeFrom, out betweenNodeTo))
         {
            var newBetweenNode = new BetweenNode(fieldNode.FieldKey, betweenNodeFrom, betweenNodeTo, Inclusion.Both);
            p_ConvertedExpression = this.HandleGenericNode(newBetweenNode, p_Query);
            isConverted = true;
         }

         return isConverted;
      }

      #endregion

      #region Explicit Methods

      Sitecore.ContentSearch.Linq.Parsing.IIndexValueFormatter IQueryMapper.ValueFormatter
      {
         get
         {
            return this.ValueFormatter;
         }

         set
         {
            this.ValueFormatter = value;
         }
      }

      #endregion
}
}
