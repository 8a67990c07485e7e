/*
 * Builds the xConnect model that registers the custom search-interaction event types so xConnect
 * can handle them. BuildModel names and versions the model, references the standard collection
 * model and then defines each event class. The static Model property holds the single result.
 */
using Sitecore.XConnect;
using Sitecore.XConnect.Schema;
using Sitecore.XConnect.Collection.Model;
using Aldevel.Analytics.XConnect.Events;

namespace Aldevel.Analytics.XConnect.Models
{
    public static class AldevelEventModel
    {
        private static XdbModel BuildModel()
        {
            // The name and version 1.0 identify this model. Its list of event types should match
            // the converter's table, or events of an unlisted class would not be part of this
            // model.
            var builder = new XdbModelBuilder("AldevelEventModel", new XdbModelVersion(1, 0));
            
            // Referenced so that this model can build on the collection model's types, including
            // the base Event class.
            builder.ReferenceModel(CollectionModel.Model);

            // The false argument marks each of the 32 types as concrete rather than abstract. They
            // are the same classes as in the converter's table.
            builder.DefineEventType<BreadcrumbClick>(false);
            builder.DefineEventType<BreadcrumbReset>(false);
            builder.DefineEventType<DidYouMean>(false);
            builder.DefineEventType<DocumentClick>(false);
            builder.DefineEventType<ErrorBack>(false);
            builder.DefineEventType<ErrorClearQuery>(false);
            builder.DefineEventType<ErrorRetry>(false);
            builder.DefineEventType<FacetClearAll>(false);
            builder.DefineEventType<FacetDeselection>(false);
            builder.DefineEventType<FacetExclusion>(false);
            builder.DefineEventType<FacetSearch>(false);
            builder.DefineEventType<FacetSelection>(false);
            builder.DefineEventType<FacetSelectionFromOmnibox>(false);
            builder.DefineEventType<FacetSelectionFromResults>(false);
            builder.DefineEventType<FacetSliderClick>(false);
            builder.DefineEventType<FacetSliderGraphClick>(false);
            builder.DefineEventType<FacetSort>(false);
            builder.DefineEventType<FacetToggle>(false);
            builder.DefineEventType<FacetUnexclusion>(false);
            builder.DefineEventType<InterfaceChange>(false);
            builder.DefineEventType<NoResultsBack>(false);
            builder.DefineEventType<Pager>(false);
            builder.DefineEventType<QueryError>(false);
            builder.DefineEventType<RecommendationClick>(false);
            builder.DefineEventType<RecommendationQuery>(false);
            builder.DefineEventType<SearchQueryLink>(false);
            builder.DefineEventType<QuickviewClick>(false);
            builder.DefineEventType<ResultSort>(false);
            builder.DefineEventType<SearchAsYouType>(false);
            builder.DefineEventType<SearchboxClear>(false);
            builder.DefineEventType<SearchQuerySubmit>(false);
            builder.DefineEventType<TopFieldSuggestionClick>(false);

            // Produces the finished model from the reference and the event definitions registered
            // above.
            return builder.BuildModel();
        }

        /// <summary>
        /// Set once by the static initializer, so every read returns the same instance. An
        /// exception in BuildModel would surface as a TypeInitializationException on first access.
        /// </summary>
        public static XdbModel Model { get; } = BuildModel();
    }
}
