/*
 * Builds the analytics user context for a rendering and exposes it both as a dictionary and as a
 * JavaScript object. ComputeContextDictionary feeds a user context builder step by step, according
 * to rendering parameters, and then calls Build. The result is held in a Lazy, so each Lazy
 * instance computes it once. GetJavaScriptContext serializes that same cached dictionary.
 * Dependencies come from either the four-argument constructor or the InitializeHelpers override,
 * and each path creates its own Lazy.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Aldevel.Analytics;
using Aldevel.Framework;
using Aldevel.Framework.Log;
using Aldevel.Framework.Renderings;
using Aldevel.UI.Expressions;
using Aldevel.UI.Mvc.Models.Resolvers;
using Aldevel.UI.State;
using Aldevel.Framework.CNL;

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class UserContextModel : BaseModel, IUserContextModel
    {
        #region Attributes

        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ITracker m_Tracker;

        private IJavaScriptWriter<IDictionary<string, string>> m_JavaScriptWriter;

        private IUserContextBuilder m_UserContextBuilder;

        /// <summary>
        /// Recreated by InitializeHelpers, so the context is computed again with the new builder
        /// and tracker.
        /// </summary>
        private Lazy<IDictionary<string, string>>  m_Context;

        public UserContextModel()
        {
        }

        public UserContextModel(BaseModelConfiguration p_BaseModelConfiguration, ITracker p_Tracker, IJavaScriptWriter<IDictionary<string, string>> p_JavaScriptWriter, IUserContextBuilder p_UserContextBuilder) : base(p_BaseModelConfiguration)
        {
            Precondition.NotNull(p_Tracker, () => p_Tracker);
            Precondition.NotNull(p_JavaScriptWriter, () => p_JavaScriptWriter); 
            Precondition.NotNull(p_UserContextBuilder, () => p_UserContextBuilder);

            m_Tracker = p_Tracker;
            m_JavaScriptWriter = p_JavaScriptWriter;
            m_UserContextBuilder = p_UserContextBuilder;
            // Created last, after the tracker and builder it reads on first use are stored.
            m_Context = new Lazy<IDictionary<string, string>>(ComputeContextDictionary);
        }

        #endregion

        /// <summary>
        /// Returns all the search context key/pair values that will be used for Aldevel Analytics purposes.
        /// </summary>
        /// <returns>Dictionary of all the user context key/pair values.</returns>
        public IDictionary<string, string> GetContext()
        {
            // Later calls return the same dictionary instance, so changes a caller makes to it
            // also show up in GetJavaScriptContext.
            return m_Context.Value;
        }

        /// <inheritdoc />
        public string GetJavaScriptContext()
        {
            return m_JavaScriptWriter.GetJavaScriptObject(GetContext());
        }

        #region Overrides

        protected override void InitializeHelpers(IRendering p_Rendering)
        {
            base.InitializeHelpers(p_Rendering);

            // Overwrites any tracker, writer or builder given to the constructor with concrete
            // defaults.
            m_Tracker = TrackerProvider.GetTracker();
            m_JavaScriptWriter = new DictionaryJavascriptWriter<string, string>();
            m_UserContextBuilder = new UserContextBuilder();
            m_Context = new Lazy<IDictionary<string, string>>(ComputeContextDictionary);
        }

        #endregion

        #region Methods

        private IDictionary<string, string> ComputeContextDictionary()
        {
            // Steps run in a fixed order: anonymity, country, pattern cards, device, custom
            // values, then the pipeline after every other step.
            if (ParametersHelper.GetBoolParam("UseIsAnonymous"))
            {
                m_UserContextBuilder.AddIsAnonymous(IsUserAnonymous);
            }
            if (ParametersHelper.GetBoolParam("UseCountry"))
            {
                m_UserContextBuilder.TryAddCountry(m_Tracker, IsInPageEditor);
            }
                        
            // Not gated by a flag. A stored state with no selected profiles still calls the
            // builder, with an empty array.
            var useProfileCardsState = ParametersHelper.GetObjectParam<SitecoreProfilesState>("UseProfileCards");
            if (useProfileCardsState != null)
            {
                var l_PatternCards = useProfileCardsState.Profiles
                    .Where(profile => profile.Selected)
                    .Select(profile => profile.Name)
                    .ToArray();
                m_UserContextBuilder.TryAddPatternCards(m_Tracker, l_PatternCards, IsInPageEditor);
            }
            if (ParametersHelper.GetBoolParam("UseDevice"))
            {
                m_UserContextBuilder.AddDevice(SitecoreContext.GetCurrentDeviceName());
            }

            // Custom name and value pairs are always added, whatever the other flags are set to.
            var customContext = ParametersHelper.GetListNamesValuesParam("CustomContext");
            m_UserContextBuilder.AddValues(customContext);

            if (ParametersHelper.GetBoolParam("EnableContextPipeline"))
            {
                m_UserContextBuilder.TryRunUserContextPipeline(SitecoreContext);
            }

            // The built dictionary becomes the cached value returned by GetContext.
            return m_UserContextBuilder.Build();
        }

        #endregion
    }
}
