/*
 * Turns search hits of type QueryResult into typed result objects for LINQ queries. GetTypeMap
 * builds one DocumentTypeMapInfo per result type and caches it per instance under a lock.
 * MapToType creates an instance either directly or by calling a select delegate whose arguments
 * are built from the hit, its parent result or a group-joined inner query. ReadDocumentFields
 * collects raw and translated field names, runs virtual field processors, and then writes the
 * values onto properties and indexers. A pipeline then receives the filled instance, and a static
 * set keeps repeated field conflicts from logging a warning more than once.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Aldevel.Framework.Caching;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Conversion;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.SearchService;
using Aldevel.SearchProvider.LinqBase;
using Aldevel.SearchProvider.Pipelines;
using Sitecore.ContentSearch;
using Sitecore.ContentSearch.Linq;
using Sitecore.ContentSearch.Linq.Common;
using Sitecore.ContentSearch.Linq.Methods;
using Sitecore.ContentSearch.Linq.Utilities;
using Sitecore.ContentSearch.Security;
using Sitecore.ContentSearch.Utilities;
using Sitecore.Diagnostics;

namespace Aldevel.SearchProvider
{
    /// <summary>
    /// The objective of the AldevelDocumentTypeMapper is to create and populate result instances with fields from 
    /// <see cref="Aldevel.Framework.SearchService.QueryResult"/>
    /// </summary>
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class AldevelDocumentTypeMapper : IAldevelDocumentTypeMapper
    {
        #region Properties

        /// <summary>
        /// Created by the injected cache factory and read or written only inside the lock in
        /// GetTypeMap, so each instance keeps its own type maps.
        /// </summary>
        private readonly IDictionary<Type, DocumentTypeMapInfo> m_TypeMapCache;
        private readonly AbstractFieldNameTranslator m_FieldNameTranslator;
        private readonly DocumentTypeMapInfoFactory m_DocumentTypeMapInfoFactory;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        /// <summary>
        /// Used as a set of index field names, with the byte value always 0. It is static, so it is
        /// shared by every mapper instance and every document until the process ends.
        /// </summary>
        private static readonly IDictionary<string, byte> s_FieldsAlreadyAssigned = new ConcurrentDictionary<string, byte>();

        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of the results projector to a type.
        /// </summary>
        /// <param name="p_FieldNameTranslator">Index field name translator to sitecore.</param>
        /// <param name="p_DocumentTypeMapInfoFactory">Document type mapper info factory.</param>
        public AldevelDocumentTypeMapper(AbstractFieldNameTranslator p_FieldNameTranslator, DocumentTypeMapInfoFactory p_DocumentTypeMapInfoFactory)
            : this(new TypeDictionaryCacheFactory<Type, DocumentTypeMapInfo>(), p_FieldNameTranslator, p_DocumentTypeMapInfoFactory, 
                   new PipelineRunnerHandler(new PipelineRunner()))
        {
            s_Logger.TraceEntering();
            s_Logger.TraceExiting();
        }

        /// <summary>
        /// Creates a new instance of the results projector to a type.
        /// </summary>
        /// <param name="p_DictionaryCacheFactory">Dictionary cache factory.</param>
        /// <param name="p_FieldNameTranslator">Index field name translator to sitecore.</param>
        /// <param name="p_DocumentTypeMapInfoFactory">Document type mapper info factory.</param>
        /// <param name="p_PipelineRunnerHandler">Pipeline runner handler.</param>
        public AldevelDocumentTypeMapper(IDictionaryCacheFactory<Type, DocumentTypeMapInfo> p_DictionaryCacheFactory, 
                                        AbstractFieldNameTranslator p_FieldNameTranslator, 
                                        DocumentTypeMapInfoFactory p_DocumentTypeMapInfoFactory,
                                        IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(p_FieldNameTranslator, () => p_FieldNameTranslator);
            Precondition.NotNull(p_DictionaryCacheFactory, () => p_DictionaryCacheFactory);
            Precondition.NotNull(p_DocumentTypeMapInfoFactory, () => p_DocumentTypeMapInfoFactory);
            Precondition.NotNull(p_PipelineRunnerHandler, () => p_PipelineRunnerHandler);

            m_TypeMapCache = p_DictionaryCacheFactory.CreateCache();
            m_FieldNameTranslator = p_FieldNameTranslator;
            m_DocumentTypeMapInfoFactory = p_DocumentTypeMapInfoFactory;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
        }

        #endregion

        #region IAldevelDocumentTypeMapper

        /// <summary>
        /// Gets the mapping information for a specified type.
        /// </summary>
        /// <param name="p_DelegateArgumentType">Type to map</param>
        /// <returns>The map. <see cref="DocumentTypeMapInfo"/></returns>
        public DocumentTypeMapInfo GetTypeMap(Type p_DelegateArgumentType)
        {
            s_Logger.TraceEntering();
            DocumentTypeMapInfo typeMap;

            // Locking the cache makes the lookup, the factory call and the insert one step.
            // Without it, two threads could each build a map for the same type and overwrite each
            // other.
            lock (m_TypeMapCache)
            {
                s_Logger.Debug("Loading DocumentTypeMapInfo from cache with type {0}", p_DelegateArgumentType.FullName);
                if (!m_TypeMapCache.TryGetValue(p_DelegateArgumentType, out typeMap))
                {
                    s_Logger.Debug("DocumentTypeMapInfo not found in cache, creating it...");
                    typeMap = m_DocumentTypeMapInfoFactory.CreateInstance(p_DelegateArgumentType);
                    s_Logger.Debug("Set DocumentTypeMapInfo to cache with type {0}", p_DelegateArgumentType.FullName);
                    m_TypeMapCache[p_DelegateArgumentType] = typeMap;
                }
            }

            s_Logger.TraceExiting();
            return typeMap;
        }

        /// <summary>
        /// Maps the document.
        /// </summary>
        /// <typeparam name="TElement">Type to map.</typeparam>
        /// <param name="p_Document">Document to map.</param>
        /// <param name="p_SelectMethod">Select method.</param>
        /// <param name="p_VirtualFieldProcessors">Virtual field processors</param>
        /// <param name="p_SecurityOptions">The security options to use.</param>
        /// <param name="p_TypeMapInfo">Information to be used for adding the document to a specific type. To get this use <see cref="GetTypeMap"/></param>
        /// <returns>The mapped document.</returns>
        public TElement MapToType<TElement>(QueryResult p_Document, SelectMethod p_SelectMethod, 
                                                  IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors,
                                                  SearchSecurityOptions p_SecurityOptions, DocumentTypeMapInfo p_TypeMapInfo)
        {
            s_Logger.TraceEntering();
            Precondition.NotNull(p_Document, () => p_Document);            
            Precondition.NotNull(p_TypeMapInfo, () => p_TypeMapInfo);

            TElement returnResult;
            // A null select method means the whole hit becomes a TElement. A select method means
            // TElement is whatever its delegate returns.
            if (p_SelectMethod == null)
            {
                IEnumerable<string> fieldNames = GetDocumentFieldNames(p_Document);
                // GetTypedResultInstance uses Activator.CreateInstance, so TElement needs a public
                // parameterless constructor here.
                returnResult = (TElement)GetTypedResultInstance(p_Document, fieldNames, typeof(TElement), p_VirtualFieldProcessors);
            }
            else
            {
                returnResult = MapResultWithSelectMethod<TElement>(p_Document, p_SelectMethod, p_VirtualFieldProcessors);
            }

            s_Logger.TraceExiting();
            return returnResult;
        }

        /// <summary>
        /// Reads the document fields into a dictionary of field values using the field names specified
        /// </summary>
        /// <param name="p_Document">Document that contains field data</param>
        /// <param name="p_FieldNames">Field names to use for the update</param>
        /// <param name="p_VirtualFieldProcessors">Virtual field processors</param>
        /// <returns>Document field data</returns>
        public IDictionary<string, object> ReadDocumentFields(QueryResult p_Document, 
                                                              IEnumerable<string> p_FieldNames, 
                                                              IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors)
        {
            s_Logger.TraceEntering();
            Precondition.NotNull(p_Document, () => p_Document);            
            Precondition.NotNull(p_FieldNames, () => p_FieldNames);

            // Only names present in the document are copied, and missing names are skipped without
            // notice. A name listed twice that exists in the document makes Dictionary.Add throw.
            IDictionary<string, object> fieldValues = new Dictionary<string, object>();

            foreach (string fieldName in p_FieldNames)
            {
                if (p_Document.Fields.ContainsKey(fieldName))
                {
                    fieldValues.Add(fieldName, p_Document.Fields[fieldName]);
                }
            }

            if (p_VirtualFieldProcessors != null)
            {
                // Each processor receives the dictionary returned by the previous one, so the
                // enumeration order of the processors matters. Unlike the typed overload, an
                // exception from a processor is not caught here.
                fieldValues = p_VirtualFieldProcessors.Aggregate(fieldValues, (current, processor) => processor.TranslateFieldResult(current, m_FieldNameTranslator));
            }

            s_Logger.TraceExiting();
            return fieldValues;
        }

        /// <summary>
        /// Reads the document fields into a typed result.
        /// </summary>
        /// <typeparam name="TElement">The type of the result.</typeparam>
        /// <param name="p_Document">The document.</param>
        /// <param name="p_FieldNames">The field names to map.</param>
        /// <param name="p_DocumentTypeMapInfo">The document type map.</param>
        /// <param name="p_VirtualFieldProcessors">The virtual field processors.</param>
        /// <param name="p_Result">The result.</param>
        public void ReadDocumentFields<TElement>(QueryResult p_Document, 
                                                 IEnumerable<string> p_FieldNames, 
                                                 DocumentTypeMapInfo p_DocumentTypeMapInfo,
                                                 IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors, TElement p_Result)
        {
            s_Logger.TraceEntering();
            Precondition.NotNull(p_Document, () => p_Document);
            Precondition.NotNull(p_DocumentTypeMapInfo, () => p_DocumentTypeMapInfo);
            Precondition.NotNull(p_Result, () => p_Result);

            s_Logger.Debug("Converting Aldevel field names to Sitecore field names");
            // The dictionary is seeded with every raw field under an "@" prefix, so index field
            // "title" is also reachable as "@title". The translated names are added next to these
            // keys.
            IDictionary<string, object> assembledFields = p_Document.Fields.ToDictionary(pair => "@" + pair.Key, pair => pair.Value);
            foreach (var documentField in p_Document.Fields)
            {
                string assembledFieldName = ConvertField(documentField.Key);

                object assembledFieldValue;
                // There are three cases. For example, index fields "a_title" and "b_title" might
                // both translate to "title". The first sets it; the second logs debug if its value
                // is equal, or a conflict if it differs. A stored null value always counts as a
                // conflict.
                if (!assembledFields.TryGetValue(assembledFieldName, out assembledFieldValue))
                {
                    assembledFields[assembledFieldName] = documentField.Value;
                }
                else if (assembledFieldValue == null || !assembledFieldValue.Equals(documentField.Value))
                {
                    // The warn-once key is the raw index field name, not the translated one.
                    // Different index fields that collide on the same name therefore each warn
                    // once.
                    WarnOnFirstTime(documentField.Key, string.Format("The field \"{0}\" was already assigned to the result for document \"{1}\". Unable to assign value of the \"{2}\" index field.", 
                                                                     assembledFieldName, p_Document.Uri, documentField.Key));
                }
                else
                {
                    // No need to log a warning, both fields have the same value. 
                    // For example, these fields can be in multiple external indexes on the same Aldevel source and with the same name.
                    s_Logger.Debug("The field \"{0}\" has been set already for document \"{1}\" with the same value. Skipping the field.", assembledFieldName, p_Document.Uri);
                }
            }

            s_Logger.Debug("Aggregate the virtual fields to the results");
            if (p_VirtualFieldProcessors != null)
            {
                foreach (IFieldQueryTranslator processor in p_VirtualFieldProcessors)
                {
                    // A failing processor is logged and skipped. assembledFields keeps the
                    // previous processor's output, so later processors still run.
                    try
                    {
                        assembledFields = processor.TranslateFieldResult(assembledFields, m_FieldNameTranslator);
                    }
                    catch (Exception e)
                    {
                        s_Logger.Warn(string.Format("The current item ({0}) could not be processed by the field processor {1}.", p_Document.Title, processor.GetType()), e);
                    }
                }
            }

            s_Logger.Debug("Execute MapDocumentFieldsToType from ISearchIndex or IProviderIndex");
            // The translator gets the runtime type of the result, not TElement, together with
            // every assembled key. For each key it returns, the target member names are taken from
            // its list.
            foreach (KeyValuePair<string, List<string>> documentField in m_FieldNameTranslator.MapDocumentFieldsToType(p_Result.GetType(), MappingTargetType.Indexer, assembledFields.Keys))
            {
                // Every returned key is read from assembledFields with the indexer, so it is
                // expected to be one of the keys passed in.
                object assembledFieldValue = assembledFields[documentField.Key];
                string assembledFieldName = documentField.Key;
                foreach (string typeFieldName in documentField.Value)
                {
                    s_Logger.Debug("Map Sitecore field name ({0}) and type name({1}) with Aldevel field value({2})", assembledFieldName, typeFieldName, assembledFieldValue);
                    try
                    {
                        // The inner try only covers SetProperty. A TargetParameterCountException
                        // there is logged, and SetIndexer still runs for the same pair. A
                        // FormatException or InvalidCastException from either call is caught
                        // below, and mapping moves on to the next member.
                        try
                        {
                            p_DocumentTypeMapInfo.SetProperty(p_Result, typeFieldName, assembledFieldName, assembledFieldValue);
                        }
                        catch (TargetParameterCountException e)
                        {
                            s_Logger.Warn(string.Format("Property could not be set for field \"{0}\". Maybe the field name has the same name as an indexer, like \"item\".", assembledFieldName), e);
                        }
                        p_DocumentTypeMapInfo.SetIndexer(p_Result, typeFieldName, assembledFieldName, assembledFieldValue);
                    }
                    catch (FormatException e)
                    {
                        s_Logger.Warn(string.Format("Field \"{0}\" could not be mapped to the result type. Field type was \"{1}\". Maybe a field converter for the type was not defined in the configuration or it is not setup correctly.", assembledFieldName, assembledFieldValue.GetType()), e);
                    }
                    catch (InvalidCastException e)
                    {
                        s_Logger.Warn(string.Format("Field \"{0}\" could not be mapped to the result type. Field type was \"{1}\" and the mapped property did not match the correct type", assembledFieldName, assembledFieldValue.GetType()), e);
                    }
                }
            }

            s_Logger.TraceExiting();
        }

        /// <summary>
        /// Gets the document field names.
        /// </summary>
        /// <param name="p_Document">The document.</param>
        /// <returns>List of fields.</returns>
        public IEnumerable<string> GetDocumentFieldNames(QueryResult p_Document)
        {
            s_Logger.TraceEntering();
            s_Logger.TraceExiting();
            // Returns the Keys collection of the document's field dictionary itself, not a
            // separate list.
            return p_Document.Fields.Keys;
        }

        #endregion

        #region Methods

        /// <summary>
        /// Converts an index field name to the Sitecore form through the translator's
        /// IFieldNameTranslator side. A null or empty name is returned unchanged, without calling
        /// the translator.
        /// </summary>
        private string ConvertField(string p_AldevelFieldName)
        {
            s_Logger.TraceEntering();
            string returnFieldName = p_AldevelFieldName;
            var toSitecoreFieldTranslator = (IFieldNameTranslator) m_FieldNameTranslator;
            if (toSitecoreFieldTranslator != null)
            {
                if (!string.IsNullOrEmpty(returnFieldName))
                {
                    s_Logger.Debug("Convert field name");
                    s_Logger.Debug("field name before conversion: {0}", p_AldevelFieldName);
                    returnFieldName = toSitecoreFieldTranslator.TranslateToSitecoreFormat(p_AldevelFieldName);
                    s_Logger.Debug("field name after conversion: {0}", returnFieldName);
                }
            }
            return returnFieldName;
        }

        /// <summary>
        /// The order matters. The instance is created and filled before the pipeline runs, so
        /// pipeline processors see the mapped values and can change them.
        /// </summary>
        private object GetTypedResultInstance(QueryResult p_Result, IEnumerable<string> p_FieldNames, Type p_UnderlyingSystemType, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors)
        {
            object returnValue = Activator.CreateInstance(p_UnderlyingSystemType);
            DocumentTypeMapInfo typeMap = GetTypeMap(p_UnderlyingSystemType);
            ReadDocumentFields(p_Result, p_FieldNames, typeMap, p_VirtualFieldProcessors, returnValue);
            InvokeMapLinqQueryResultPipeline(p_Result, typeMap, p_UnderlyingSystemType, returnValue);
            return returnValue;
        }

        /// <summary>
        /// Builds the arguments for the select delegate and invokes it. The first argument is the
        /// current hit mapped to the first remaining parameter type. The optional second argument
        /// is a filtered inner sequence for a group join, or otherwise the mapped parent result.
        /// </summary>
        private TElement MapResultWithSelectMethod<TElement>(QueryResult p_Result, SelectMethod p_SelectMethod, IEnumerable<IFieldQueryTranslator> p_VirtualFieldProcessors)
        {
            // The delegate method's first declared parameter is dropped. For a method (c, outer,
            // inner), this yields [outer, inner].
            ParameterInfo[] parameters = GetSelectMethodPredicateParameters(p_SelectMethod);
            // A null FieldNames becomes empty, and duplicates are removed. The list is
            // materialized so it can be reused for both the outer and the inner instance.
            IEnumerable<string> fields = p_SelectMethod.FieldNames == null ? Enumerable.Empty<string>() : p_SelectMethod.FieldNames.Distinct().ToArray();
            var parameterInstances = new List<object>();
            Type type = parameters[0].ParameterType.UnderlyingSystemType;

            parameterInstances.Add(GetTypedResultInstance(p_Result, fields, type, p_VirtualFieldProcessors));

            if (parameters.Length > 1)
            {
                type = parameters[1].ParameterType.UnderlyingSystemType;
                object innerResultInstance;
                // The group-join path filters the inner queryable by the key of the already mapped
                // outer instance. That is why the first argument has to be built before this
                // branch.
                if (p_SelectMethod is GroupJoinSelectMethod)
                {
                    innerResultInstance = MapInnerQueryable(parameterInstances[0], p_SelectMethod as GroupJoinSelectMethod);
                }
                else
                {
                    QueryResult innerResult = p_Result.ParentResult;
                    if (innerResult == null)
                    {
                        s_Logger.Debug("The inner result is not set. Using default instance of \"{0}\" to map the inner result.", type.FullName);
                        // An empty QueryResult still yields a constructed instance with no
                        // document fields mapped. The second argument is therefore not null when
                        // no parent result exists.
                        innerResult = new QueryResult();
                    }
                    innerResultInstance = GetTypedResultInstance(innerResult, fields, type, p_VirtualFieldProcessors);
                }

                parameterInstances.Add(innerResultInstance);
            }
            // DynamicInvoke receives one or two arguments, depending on how many parameters remain
            // after the first is dropped.
            var resultObject = (TElement)p_SelectMethod.Delegate.DynamicInvoke(parameterInstances.ToArray());
            s_Logger.TraceExiting();
            return resultObject;
        }

        /// <summary>
        /// Returns the method parameters from index 1 onward. A method with zero or one parameter
        /// fails, because that would leave nothing to receive the mapped hit.
        /// </summary>
        private ParameterInfo[] GetSelectMethodPredicateParameters(SelectMethod p_SelectMethod)
        {
            ParameterInfo[] parameters = p_SelectMethod.Delegate.Method.GetParameters();
            if (parameters.Length <= 1)
            {
                s_Logger.Error("Invalid number of select delegate parameters.");
                throw new InvalidOperationException("Invalid number of select delegate parameters. The select method must at least contain one predicate parameter.");
            }

            var returnResult = new List<ParameterInfo>();
            for (int i = 1; i < parameters.Length; i++)
            {
                returnResult.Add(parameters[i]);
            }
            return returnResult.ToArray();
        }

        /// <summary>
        /// Group-join mapping works in two steps. First it evaluates the outer key selector against
        /// the mapped outer object, then it restricts the inner queryable to elements whose inner
        /// key equals that value.
        /// </summary>
        private object MapInnerQueryable(object p_OuterResultMappedInstance, GroupJoinSelectMethod p_GroupJoinSelectMethod)
        {
            object outerKeyCurrentValue = GetOuterKeyCurrentValue(p_OuterResultMappedInstance, p_GroupJoinSelectMethod.OuterKeyExpression);
            return GetInnerEnumerableForCurrentOuterResult(outerKeyCurrentValue, p_GroupJoinSelectMethod.InnerQueryable, p_GroupJoinSelectMethod.InnerKeyExpression);
        }

        private object GetOuterKeyCurrentValue(object p_OuterElement, LambdaExpression p_OuterKeyExpression)
        {
            // The outer key lambda is compiled on each call, and then run with the mapped outer
            // instance as its single argument.
            return p_OuterKeyExpression.Compile().DynamicInvoke(p_OuterElement);
        }

        private IEnumerable GetInnerEnumerableForCurrentOuterResult(object p_CurrentOuterKeyValue, IQueryable p_InnerQueryable, LambdaExpression p_InnerKeyExpression)
        {
            // The element type is the first generic argument of the inner queryable's runtime
            // type. For a Query<Product>, this gives Product.
            Type innerQueryableType = p_InnerQueryable.GetType().GetGenericArguments()[0];
            MethodInfo whereMethod = BuildWhereExtensionMethod(innerQueryableType);
            Expression innerQueryExpression = p_InnerQueryable.Expression;
            // Reuses the inner key lambda's own parameter and body inside an equality test against
            // the outer value. For example, x => x.ParentId with an outer key of 42 becomes x =>
            // x.ParentId == 42.
            LambdaExpression innerKeyPredicate = Expression.Lambda(Expression.Equal(p_InnerKeyExpression.Body, Expression.Constant(p_CurrentOuterKeyValue)), new[] { p_InnerKeyExpression.Parameters[0] });
            Expression call = Expression.Call(whereMethod, innerQueryExpression, innerKeyPredicate);
            // The call applies Queryable.Where to the inner query's expression. Compiling and
            // invoking that parameterless lambda yields the filtered queryable, which is returned
            // as IEnumerable.
            return Expression.Lambda(call).Compile().DynamicInvoke() as IEnumerable;
        }

        private MethodInfo BuildWhereExtensionMethod(Type p_QueryableElementType)
        {
            // Takes the first public method named Where on Queryable and closes it over the
            // element type.
            return typeof(Queryable).GetMethods().First(method => method.Name == "Where").MakeGenericMethod(p_QueryableElementType);
        }

        private void InvokeMapLinqQueryResultPipeline(QueryResult p_QueryResult, DocumentTypeMapInfo p_DocumentTypeMapInfo, Type p_ExpectedLinqType, object p_LinqResult)
        {
            s_Logger.TraceEntering();

            // The translator is passed with an "as" cast, so the pipeline receives null when the
            // translator does not implement IFieldNameTranslator.
            var pipelineArgs = new AldevelMapLinqQueryResultArgs(p_QueryResult, p_DocumentTypeMapInfo, p_ExpectedLinqType, m_FieldNameTranslator as IFieldNameTranslator, p_LinqResult);
            m_PipelineRunnerHandler.RunPipeline(pipelineArgs);

            s_Logger.TraceExiting();
        }

        /// <summary>
        /// The first call for a field name records it and logs a warning. Later calls for the same
        /// name, from any instance or document, log the same text at debug level.
        /// </summary>
        private void WarnOnFirstTime(string p_FieldName, string p_Message)
        {
            if (!s_FieldsAlreadyAssigned.ContainsKey(p_FieldName))
            {
                s_FieldsAlreadyAssigned[p_FieldName] = 0;
                s_Logger.Warn(p_Message + " Next times this message will be logged in DEBUG until application restarts.");
            }
            else
            {
                s_Logger.Debug(p_Message);
            }
        }

        #endregion
    }
}
