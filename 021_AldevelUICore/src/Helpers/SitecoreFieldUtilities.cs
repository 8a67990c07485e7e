using Aldevel.Framework.CNL;
using Aldevel.Framework.Databases;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Items;
using Aldevel.Framework.Log;
using Sitecore;
using Sitecore.Data;
using Sitecore.Diagnostics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace Aldevel.UI.Core.Helpers
{
    /// <summary>
    /// Resolves field items by ID and maps their "Type" field to a Aldevel field type.
    /// </summary>
    public class SitecoreFieldUtilities :
        ISitecoreFieldUtilities
    {
        private static readonly ILogger s_Logger = AldevelLogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Splits the specified pipe separated string using pipes as separator.
        /// </summary>
        /// <param name="p_PipeSeparatedString">The pipe separated string.</param>
        /// <returns>Enumeration containing the split string result.</returns>
        public IEnumerable<string> SplitPipeSeparatedString(string p_PipeSeparatedString)
        {
            Precondition.NotNull(p_PipeSeparatedString, () => p_PipeSeparatedString);

            // Empty segments are dropped, so "a||b|" gives two entries and an empty string gives
            // none.
            return p_PipeSeparatedString.Split(new []{'|'}, StringSplitOptions.RemoveEmptyEntries);
        }

        #region Fields Indexing

        /// <summary>
        /// Gets the Aldevel field type for the specified Sitecore field ID.
        /// </summary>
        /// <param name="p_Database">The database.</param>
        /// <param name="p_FieldId">The field ID.</param>
        /// <returns>The Aldevel field type.</returns>
        public FieldType GetAldevelFieldType(IDatabaseWrapper p_Database, string p_FieldId)
        {
            Precondition.NotNull(p_Database, () => p_Database);
            Precondition.NotEmpty(p_FieldId, () => p_FieldId);

            FieldType fieldType;

            string fieldName;
            string fieldTypeString;
            // Any lookup failure is logged inside TryGetField and turned into false, so every
            // failure surfaces here as the single "does not exist" exception.
            if (TryGetField(p_Database, p_FieldId, out fieldName, out fieldTypeString))
            {
                var fieldInformation = new AbstractLayer.FieldManagement.FieldInformation(fieldName, fieldTypeString);

                fieldType = fieldInformation.FieldType;
            }
            else
            {
                throw new Exception(string.Format("The field \"{0}\" does not exist.", p_FieldId));
            }

            return fieldType;
        }

        /// <summary>
        /// Determines whether the specified field is a string.
        /// </summary>
        /// <param name="p_Database">The database.</param>
        /// <param name="p_FieldId">The field ID.</param>
        /// <returns><c>true</c> if field is a string, <c>false</c> otherwise.</returns>
        public bool IsFieldString(IDatabaseWrapper p_Database, string p_FieldId)
        {
            var fieldType = GetAldevelFieldType(p_Database, p_FieldId);

            // Both single strings and string collections count as string fields.
            return fieldType == FieldType.String || fieldType == FieldType.StringCollection;
        }

        /// <summary>
        /// Gets an expression to a field value from its instance.
        /// </summary>
        /// <param name="p_Instance">The object instance holding fields values.</param>
        /// <param name="p_FieldName">The name of the field whose value you want to get.</param>
        /// <returns>The expression to get the field value.</returns>
        internal Expression GetFieldIndexerExpression(ParameterExpression p_Instance, string p_FieldName)
        {
            // "Item" is the name C# gives a default indexer when no DefaultMemberAttribute renames
            // it.
            string indexProperty = "Item";

            // Set the indexer property name according to the DefaultMemberAttribute, if it exists.
            object[] defaultMemberAttributes = p_Instance.Type.GetCustomAttributes(typeof(DefaultMemberAttribute), true);
            if (defaultMemberAttributes.Any())
            {
                // Only the first attribute is used; inheritance is searched, so a base class
                // attribute can supply the name.
                DefaultMemberAttribute attribute = defaultMemberAttributes[0] as DefaultMemberAttribute;
                indexProperty = attribute.MemberName;
            }

            // Only an indexer taking exactly one string argument is accepted.
            PropertyInfo indexer = p_Instance.Type.GetProperty(indexProperty, new [] { typeof(string) });

            Assert.IsNotNull(indexer, "Could not find the proper indexer. Expecting: string this[string]");

            MethodInfo get = indexer.GetMethod;

            // The field name is baked in as a constant, so the expression reads that one field
            // from whatever instance is bound to the parameter.
            return Expression.Call(p_Instance, get, Expression.Constant(p_FieldName));
        }

        /// <summary>
        /// Attempts to get a Field item from its ID.
        /// </summary>
        /// <param name="p_Database">The database.</param>
        /// <param name="p_FieldId">The field ID expressed in string format.</param>
        /// <param name="p_FieldName">Field name.</param>
        /// <param name="p_FieldType">Field type.</param>
        /// <returns>
        /// A true value if the field is found; otherwise, a false value.
        /// Also returns output parameters containing the field name and type.
        /// </returns>
        private bool TryGetField(IDatabaseWrapper p_Database, string p_FieldId, out string p_FieldName, out string p_FieldType)
        {
            bool found = false;
            // Outputs are set to empty strings up front because out parameters must be assigned
            // even when the lookup fails.
            p_FieldName = "";
            p_FieldType = "";

            try
            {
                // A string that is not a valid Sitecore ID is rejected quietly, returning false
                // without a warning being logged.
                if (!string.IsNullOrEmpty(p_FieldId) && ID.IsID(p_FieldId))
                {
                    IItem item = p_Database.GetItem(p_FieldId);

                    // These asserts throw, and the catch below turns them into a logged warning
                    // and a false result.
                    Assert.IsNotNull(item, "The Sitecore item does not exist.");
                    Assert.IsNotNull(item.GetFieldValue("Type"), "The Sitecore item does not have a \"Type\" field.");

                    p_FieldName = item.Name;
                    p_FieldType = item.GetFieldValue("Type");

                    found = true;
                }
            }
            catch (Exception ex)
            {
                s_Logger.Warn(string.Format("An error occurred while trying to get field \"{0}\".", p_FieldId), ex);
            }

            return found;
        }
        #endregion
    }
}
