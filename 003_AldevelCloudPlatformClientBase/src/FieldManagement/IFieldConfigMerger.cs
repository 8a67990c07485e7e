/*
 * Contract for merging a field configuration from Sitecore with one from the index into one
 * result.
 */
using Aldevel.CloudPlatformClientBase.CloudObjects;

namespace Aldevel.CloudPlatformClientBase.FieldManagement
{
    public interface IFieldConfigMerger
    {
        CloudFieldConfig NonDestructiveMerge(CloudFieldConfig p_SitecoreField, CloudFieldConfig p_IndexField);
    }
}
