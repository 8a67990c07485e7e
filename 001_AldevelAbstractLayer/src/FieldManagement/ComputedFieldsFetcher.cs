/*
 * Turns the computed index fields listed in Sitecore's document builder options into field
 * metadata, in two forms. ListFieldInformation gives a name and type for each field, and
 * ListComputedFieldInformation also records the assembly-qualified name of the computed field's
 * runtime class. Both forms use StringCollection when a field has no declared return type. Both
 * return an empty result when the options list no computed fields.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields;
using Aldevel.Framework.Fields.Config;
using Aldevel.Framework.Utils;
using Sitecore.ContentSearch;
using System.Collections.Generic;
using System.Linq;

namespace Aldevel.AbstractLayer.FieldManagement
{
    public class ComputedFieldsFetcher : IComputedFieldFetcher
    {
        #region Constructors

        /// <summary>
        /// Parameterized Constructors
        /// </summary>
        /// <param name="p_DocumentOptions">The Sitecore index document options</param>
        public ComputedFieldsFetcher(IDocumentBuilderOptions p_DocumentOptions)
        {
            // The options are kept and read again on each listing call, so later changes to their
            // computed field list show up in later results.
            Precondition.NotNull(p_DocumentOptions, () => p_DocumentOptions);

            this.m_DocumentOptions = p_DocumentOptions;
        }

        #endregion

        #region IFieldFetcher implementation

        public IEnumerable<FieldInformation> ListFieldInformation()
        {
            List<FieldInformation> fieldConfigs = new List<FieldInformation>();

            // A null collection is treated as having no computed fields, so an empty list comes
            // back.
            if (this.m_DocumentOptions.ComputedIndexFields != null)
            {
                foreach (Sitecore.ContentSearch.ComputedFields.IComputedIndexField computedField in this.m_DocumentOptions.ComputedIndexFields)
                {
                    // A computed field with no ReturnType is typed as StringCollection, the same
                    // fallback that ConvertToComputedFieldInfo uses.
                    FieldInformation fieldInfo = computedField.ReturnType == null
                        ? new FieldInformation(computedField.FieldName, FieldType.StringCollection)
                        : new FieldInformation(computedField.FieldName, computedField.ReturnType);

                    fieldConfigs.Add(fieldInfo);
                }
            }

            return fieldConfigs;
        }
        #endregion

        #region IComputedFieldFetcher implementation
        public IEnumerable<IComputedFieldInformation> ListComputedFieldInformation()
        {
            // This empty list is what the caller gets when the options hold no computed field
            // collection.
            IEnumerable<ComputedFieldInformation> computedFieldInfos = new List<ComputedFieldInformation>();

            if (this.m_DocumentOptions.ComputedIndexFields != null)
            {
                // ToArray runs the conversion once, here, so each caller gets the same objects
                // back when it enumerates the result several times.
                computedFieldInfos = this.m_DocumentOptions.ComputedIndexFields.
                                                            Select(this.ConvertToComputedFieldInfo).
                                                            ToArray();
            }

            return computedFieldInfos;
        }

        private ComputedFieldInformation ConvertToComputedFieldInfo(Sitecore.ContentSearch.ComputedFields.IComputedIndexField p_ComputedField)
        {
            // The type name comes from the runtime class of the computed field instance, not from
            // the interface type.
            string computedFieldTypeName = TypeUtilities.GetAssemblyQualifiedTypeName(p_ComputedField.GetType());

            if (p_ComputedField.ReturnType != null)
            {
                return new ComputedFieldInformation(p_ComputedField.FieldName, p_ComputedField.ReturnType, computedFieldTypeName);
            }

            return new ComputedFieldInformation(p_ComputedField.FieldName, FieldType.StringCollection, computedFieldTypeName);
        }
        #endregion

        #region Instance variables
        private readonly IDocumentBuilderOptions m_DocumentOptions;
        #endregion
    }
}
