namespace Aldevel.AbstractLayer.Security
{
    using Aldevel.AbstractLayer.Security.AldevelSecurityModel;

    /// <summary>
    /// Defines a type of objects that are used to parse a <see cref="SecurityModel"/> in a specific structure of security information.
    /// </summary>
    /// <typeparam name="T">The type of object that will implement the mapping of the <see cref="SecurityModel"/>.</typeparam>
    public interface ISecurityModelMapper<out T>
    {
        /// <summary>
        /// Parse a <see cref="SecurityModel"/> to a structure of security information.
        /// </summary>
        /// <param name="p_SecurityModel">The <see cref="SecurityModel"/> to be parsed into a structure of security information.</param>
        /// <returns>A structure of <see cref="T"/> containing security information about the <see cref="SecurityModel"/>.</returns>
        T MapSecurities(SecurityModel p_SecurityModel);
    }
}
