namespace Aldevel.AbstractLayer.Security
{
    using System;

    /// <summary>
    /// Defines the different propagation types of a security permission type that can be pushed to the index.
    /// </summary>
    [Serializable]
    public enum IndexablePropagationType
    {
        /// <summary>
        /// Indicates a propagation type that hasn't been determined.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Indicates a propagation type of the descendants type.
        /// </summary>
        Descendants = 1,

        /// <summary>
        /// Indicates a propagation type of the entity type.
        /// </summary>
        Entity = 2,

        /// <summary>
        /// Indicates a propagation type of the any type.
        /// </summary>
        Any = 3,

        /// <summary>Rules on the item itself, as the first permission level reads them.</summary>
        Item = Entity,

        /// <summary>Rules inherited from a parent, as the parent levels read them.</summary>
        Parent = Descendants,
        
    }
}
