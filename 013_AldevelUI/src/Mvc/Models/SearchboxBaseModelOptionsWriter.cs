/*
 * Adds searchbox entries to the options object produced by the base search writer. It takes the
 * dictionary built by the base class. When the model is also an ISearchboxModel, it adds the
 * search page item name, the search page URL and the omnibox ordering flag under the key names
 * declared below.
 */
using System;
using System.Collections.Generic;
using Aldevel.Framework.Utils;
using Aldevel.UI.Helpers;
using Aldevel.UI.Mvc.Models.Resolvers;
using Aldevel.Framework;
using Aldevel.Framework.Items;
using Aldevel.SearchProviderBase;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class SearchboxBaseModelOptionsWriter : SearchBaseModelOptionsWriter
    {
        /// <summary>
        /// These constants are the property names the added values get in the serialized options
        /// object.
        /// </summary>
        public const string SEARCH_REDIRECTION_ITEM_FIELD_FIELD_NAME = "searchRedirectionItemName";

        public const string SEARCH_REDIRECTION_URL_FIELD_NAME = "searchRedirectionUrl";

        public const string OMNIBOX_ORDERING_FIELD_NAME = "keepOmniboxSuggestionsProvidersDefaultOrdering";

        public SearchboxBaseModelOptionsWriter(IFieldHelper p_FieldHelper, ISitecoreContext p_SitecoreContext) : base(p_FieldHelper, p_SitecoreContext)
        {
        }

        protected override object GetObjectToSerialize(ISearchBaseModel p_Instance)
        {
            // When the base returns something that is not an IDictionary<string, object>, "as"
            // gives null. Nothing is then added, and null is returned.
            var l_Dictionnary = base.GetObjectToSerialize(p_Instance) as IDictionary<string, object>;
            var l_SearchBoxModel = p_Instance as ISearchboxModel;
            if (l_SearchBoxModel != null && l_Dictionnary != null)
            {
                // Add throws ArgumentException if the base dictionary already holds one of these
                // keys.
                l_Dictionnary.Add(SEARCH_REDIRECTION_ITEM_FIELD_FIELD_NAME, l_SearchBoxModel.GetSearchPageItemName());
                l_Dictionnary.Add(SEARCH_REDIRECTION_URL_FIELD_NAME, l_SearchBoxModel.GetSearchPageUrl());
                l_Dictionnary.Add(OMNIBOX_ORDERING_FIELD_NAME, l_SearchBoxModel.KeepOmniboxSuggestionsProvidersDefaultOrdering);
            }

            return l_Dictionnary;
        }
    }
}
