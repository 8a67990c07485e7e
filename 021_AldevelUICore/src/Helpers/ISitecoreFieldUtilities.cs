using System.Collections.Generic;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Databases;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Manages important general operations on Sitecore Fields.
    /// </summary>
    public interface ISitecoreFieldUtilities
    {
        /// <summary>
        /// Splits the given string separated by pipes (|).
        /// </summary>
        /// <param name="p_PipeSeparatedString">The string to be split.</param>
        /// <returns>The list of parts of the splitted string.</returns>
        IEnumerable<string> SplitPipeSeparatedString(string p_PipeSeparatedString);

        /// <summary>
        /// Tries to get the field type for the provided sitecore field.
        /// If the sitecore field is not found, it returns <see cref="FieldType.String"/>
        /// </summary>
        /// <param name="p_Database">The database.</param>
        /// <param name="p_FieldId">The sitecore field identifier.</param>
        /// <returns>The field type for the sitecore field.</returns>
        FieldType GetAldevelFieldType(IDatabaseWrapper p_Database, string p_FieldId);

        /// <summary>
        /// Determines whether the <paramref name="p_FieldId"/> is a string type.
        /// </summary>
        /// <param name="p_Database">The database.</param>
        /// <param name="p_FieldId">The sitecore field identifier.</param>
        /// <returns>
        ///   <c>true</c> if the specified field is null or string type; otherwise, <c>false</c>.
        /// </returns>
        bool IsFieldString(IDatabaseWrapper p_Database, string p_FieldId);
    }
 }
