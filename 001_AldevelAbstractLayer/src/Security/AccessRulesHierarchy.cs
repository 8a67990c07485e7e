using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Aldevel.Framework.CNL;

namespace Aldevel.AbstractLayer.Security
{
    /// <summary>
    /// Represents hierarchy of read permissions.
    /// </summary>
    public class AccessRulesHierarchy : IEnumerable, IEnumerator
    {
        #region Private / protected members

        #region Consts
        /// <summary>
        /// Represents signalizer for no element.
        /// </summary>
        private int m_Position = -1;
        #endregion

        #region Private fields
        /// <summary>
        /// Represents linked list of split access rules.
        /// </summary>
        private readonly LinkedList<SplitAccessRules> m_Rules = new LinkedList<SplitAccessRules>();
        #endregion

        #endregion

        #region Public members

        #region Properties
        /// <summary>
        /// Gets amount of rules.
        /// </summary>
        public int Count
        {
            get
            {
                // Counts rule groups, one per AddChildRules, AddParentRules or constructor call,
                // not the individual rules inside them.
                return this.m_Rules.Count;
            }
        }

        /// <summary>
        /// Obtains current element.
        /// </summary>
        public object Current
        {
            get
            {
                // Linear walk through the linked list on every read, and it throws while the
                // position is still -1 or has run past the end, so read it only after MoveNext
                // returns true.
                return this.m_Rules.ElementAt(this.m_Position);
            }
        }
        #endregion

        #region Constructors and Destructor
        /// <summary>
        /// Initializes new instance of <see cref="AccessRulesHierarchy"/> class.
        /// </summary>
        public AccessRulesHierarchy()
        {
        }
        
        /// <summary>
        /// Initializes new instance of <see cref="AccessRulesHierarchy"/> class.
        /// </summary>
        /// <param name="p_Rules">Readable access rules.</param>
        public AccessRulesHierarchy(IEnumerable<IndexableReadAccessRule> p_Rules)
        {
            // The list is built empty by its initializer, so this single AddFirst leaves exactly
            // one group in it.
            Precondition.NotNull(p_Rules, () => p_Rules);
            // SplitRules returns null when a rule has an unrecognized permission type, and that
            // null is stored here as a group.
            this.m_Rules.AddFirst(AccessRulesUtilities.SplitRules(p_Rules));
        }

        /// <summary>
        /// Initializes new instance of <see cref="AccessRulesHierarchy"/> class.
        /// </summary>
        /// <param name="p_RulesHierarchy">Rules hierarchy.</param>
        public AccessRulesHierarchy(AccessRulesHierarchy p_RulesHierarchy)
        {
            Precondition.NotNull(p_RulesHierarchy, () => p_RulesHierarchy);
            // Replaces the initialized list with a fresh one, so the copy shares no nodes with the
            // source hierarchy. The SplitAccessRules entries themselves are shared, not copied.
            this.m_Rules = new LinkedList<SplitAccessRules>();
            // Goes through the source's GetEnumerator, so the copy keeps the child-first order and
            // ignores the source's MoveNext position.
            foreach (SplitAccessRules each in p_RulesHierarchy)
            {
                this.m_Rules.AddLast(each);
            }
        }
        #endregion Constructors and Destructor

        #region Methods

        /// <summary>
        /// Adds child rules at the beginning.
        /// </summary>
        /// <param name="p_Rules">Readable access rules.</param>
        public void AddChildRules(IEnumerable<IndexableReadAccessRule> p_Rules)
        {
            Precondition.NotNull(p_Rules, () => p_Rules);
            // Child rules go at the front, so enumeration runs from the most specific item out to
            // its ancestors.
            this.m_Rules.AddFirst(AccessRulesUtilities.SplitRules(p_Rules));
        }

        /// <summary>
        /// Adds parent rules at the end.
        /// </summary>
        /// <param name="p_Rules">Readable access rules.</param>
        public void AddParentRules(IEnumerable<IndexableReadAccessRule> p_Rules)
        {
            Precondition.NotNull(p_Rules, () => p_Rules);
            // Parent rules go at the back, behind every group that is already there.
            this.m_Rules.AddLast(AccessRulesUtilities.SplitRules(p_Rules));
        }

        /// <summary>
        /// Obtains enumerator.
        /// </summary>
        /// <returns>List enumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            // foreach uses this list enumerator, which is independent of m_Position. MoveNext,
            // Current and Reset make up a second cursor that is kept in this instance.
            return this.m_Rules.GetEnumerator();
        }

        /// <summary>
        /// Jumps to next position (in case it is possible).
        /// </summary>
        /// <returns><c>True</c>, if next position is possible to jump to.</returns>
        public bool MoveNext()
        {
            this.m_Position++;
            // The position keeps climbing past Count on repeated calls, and only Reset brings it
            // back.
            return this.m_Position < this.m_Rules.Count;
        }

        /// <summary>
        /// Resets position changes.
        /// </summary>
        public void Reset()
        {
            this.m_Position = -1;
        }
        #endregion
        #endregion
    }
}
