/*
 * Extends FieldInformation with an ImplementationType string that both constructors require to be
 * non-empty. One constructor takes the field type as a string name and the other as a FieldType
 * value; each passes it on to the base class.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Fields.Config;

namespace Aldevel.AbstractLayer.FieldManagement
{
    public class ComputedFieldInformation : FieldInformation, IComputedFieldInformation
    {
        public string ImplementationType { get; private set; }

        public ComputedFieldInformation(string p_OriginalFieldName, string p_OriginalFieldType, string p_ImplementationType) : base(p_OriginalFieldName, p_OriginalFieldType)
        {
            Precondition.NotEmpty(p_ImplementationType, () => p_ImplementationType);
            ImplementationType = p_ImplementationType;
        }

        public ComputedFieldInformation(string p_OriginalFieldName, FieldType p_FieldType, string p_ImplementationType) : base(p_OriginalFieldName, p_FieldType)
        {
            Precondition.NotEmpty(p_ImplementationType, () => p_ImplementationType);
            ImplementationType = p_ImplementationType;
        }
    }
}
