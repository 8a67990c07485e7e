/*
 * Turns a tab model into the dictionary that the base JavaScript writer serializes as the tab's
 * options. The id and the external source and collection lists are always written. The caption,
 * sort and expression keys appear only when their values are non-empty, and a null model yields an
 * empty object.
 */
using System.Collections.Generic;
using Aldevel.Framework.Log;
using System.Linq;

using Aldevel.Framework;
using System;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class TabModelOptionsWriter : BaseJavaScriptWriter<ITabModel>
    {
        #region Methods

        protected override object GetObjectToSerialize(ITabModel p_TabModel)
        {
            var l_JsonObject = new Dictionary<string, object>();
            if (p_TabModel != null)
            {
                l_JsonObject.Add("id", p_TabModel.TabId);

                if (!string.IsNullOrEmpty(p_TabModel.TabCaption))
                {
                    l_JsonObject.Add("caption", p_TabModel.TabCaption);
                }

                if (!string.IsNullOrEmpty(p_TabModel.TabSort))
                {
                    l_JsonObject.Add("sort", p_TabModel.TabSort);
                }

                // Filter and boosting expressions are joined with one space and empty ones are
                // skipped. For example, filter A with an empty boost gives just A, and if both are
                // empty no expression key is added.
                var l_FullExpression = GetFullExpression(p_TabModel);
                if (!string.IsNullOrEmpty(l_FullExpression))
                {
                    l_JsonObject.Add("expression", l_FullExpression);
                }

                l_JsonObject.Add("externalSources", p_TabModel.ExternalContentSources);
                l_JsonObject.Add("externalCollections", p_TabModel.ExternalContentCollections);
            }

            return l_JsonObject;
        }

        /// <summary>
        /// Each expression property is read twice here, and every read rebuilds the expression
        /// against the index.
        /// </summary>
        private string GetFullExpression(ITabModel p_TabModel)
        {
            IList<string> l_Expressions = new List<string>();
            if (!string.IsNullOrEmpty(p_TabModel.TabFilterExpression))
            {
                l_Expressions.Add(p_TabModel.TabFilterExpression);
            }

            if (!string.IsNullOrEmpty(p_TabModel.TabBoostingExpression))
            {
                l_Expressions.Add(p_TabModel.TabBoostingExpression);
            }

            return string.Join(" ", l_Expressions);
        }

        #endregion
    }
}
