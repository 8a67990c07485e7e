using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Aldevel.Framework.CNL;
using Aldevel.Framework.Log;
using Aldevel.Framework.Pipelines;
using Aldevel.Framework.Processor;
using Aldevel.Framework.Xml;

namespace Aldevel.Framework.Utils.Rest 
{
    /// <summary>
    /// A retry group containing conditions and actions to execute when retries failed.
    /// </summary>
    public class HttpWaitAndRetryGroup
    {
        
        #region Fields

        private readonly IHttpWaitAndRetryConditionXmlParser m_ConditionParser;
        private readonly IPipelineRunnerHandler m_PipelineRunnerHandler;
        
        #endregion

        #region Constructors
        
        /// <summary>
        /// Default wiring. The internal constructor takes both collaborators so they can be
        /// substituted, and it rejects null for either.
        /// </summary>
        public HttpWaitAndRetryGroup() : this(new HttpWaitAndRetryConditionXmlParser(),
                                              new PipelineRunnerHandler())
        {
        }

        internal HttpWaitAndRetryGroup(IHttpWaitAndRetryConditionXmlParser p_ConditionParser,
                                              IPipelineRunnerHandler p_PipelineRunnerHandler)
        {
            Precondition.NotNull(p_ConditionParser, () => () => p_ConditionParser);
            Precondition.NotNull(p_PipelineRunnerHandler, () => () => p_PipelineRunnerHandler);

            m_ConditionParser = p_ConditionParser;
            m_PipelineRunnerHandler = p_PipelineRunnerHandler;
            // Both lists start empty, so a new group matches nothing and runs no actions until
            // conditions and actions are added.
            Conditions = new List<IHttpWaitAndRetryCondition>();
            OnRetriesFailureActions = new List<IProcessor<HttpWaitAndRetryActionArgs>>();
        }
        #endregion
        
        #region Properties

        /// <summary>
        /// The retry strategy to execute when conditions are matching.
        /// </summary>
        public IRetryStrategy RetryStrategy { get; set; }

        /// <summary>
        /// Conditions.
        /// </summary>
        public IList<IHttpWaitAndRetryCondition> Conditions { get; set; }
        
        /// <summary>
        /// The list instance cannot be replaced from outside. Actions are appended only through
        /// AddOnRetriesFailureAction.
        /// </summary>
        internal IList<IProcessor<HttpWaitAndRetryActionArgs>> OnRetriesFailureActions { get; private set; }

        #endregion
        
        #region Methods

        /// <summary>
        /// Verifies if current group conditions match with http retry info.
        /// </summary>
        /// <returns>True if there is a match, false otherwise.</returns>
        public virtual bool IsMatch(HttpRetryInfo p_RetryInfo)
        {
            Precondition.NotNull(p_RetryInfo, () => () => p_RetryInfo);

            // One matching condition is enough. With no conditions, Any returns false, so an empty
            // group never matches.
            return Conditions.Any(condition => condition.IsMatching(p_RetryInfo));
        }

        /// <summary>
        /// Parses a retry condition and adds it to this group.
        /// </summary>
        /// <param name="p_ConditionNode">The xml node containing the condition configuration.</param>
        public void AddCondition(XmlNode p_ConditionNode)
        {
            Precondition.NotNull(p_ConditionNode, () => () => p_ConditionNode);
            
            // ParseCondition is virtual. A null result from an override is skipped rather than
            // added, so this method never puts a null entry into Conditions.
            IHttpWaitAndRetryCondition retryCondition = ParseCondition(p_ConditionNode);
            if (retryCondition != null)
            {
                Conditions.Add(retryCondition);
            }
        }
        
        /// <summary>
        /// Adds an action to the group.
        /// </summary>
        /// <param name="p_Action">The action to add to the retry group.</param>
        public void AddOnRetriesFailureAction(IProcessor<HttpWaitAndRetryActionArgs> p_Action)
        {
            Precondition.NotNull(p_Action, () => () => p_Action);

            OnRetriesFailureActions.Add(p_Action);
        }

        /// <summary>
        /// Executes the list of actions to execute when retries failed, if any registered.
        /// </summary>
        public void ExecuteOnRetriesFailureActions(HttpWaitAndRetryActionArgs p_Args)
        {
            // Without registered actions no pipeline runs and p_Args is left untouched.
            if(OnRetriesFailureActions.Any())
            {
                // Any PipelineName already set on p_Args is overwritten with this fixed name
                // before the pipeline runs.
                p_Args.PipelineName = "HttpWaitAndRetryGroup.OnRetriesFailure";                
                m_PipelineRunnerHandler.RunPipeline(p_Args, p_Args.PipelineName, OnRetriesFailureActions);
            }
        }

        protected virtual IHttpWaitAndRetryCondition ParseCondition(XmlNode p_ConditionNode)
        {
            return m_ConditionParser.Parse(p_ConditionNode);
        }

        #endregion
    }
}
