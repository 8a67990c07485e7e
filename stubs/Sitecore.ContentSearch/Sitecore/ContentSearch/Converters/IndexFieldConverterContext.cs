// Stand-in for the host's Sitecore.ContentSearch.Converters.IndexFieldConverterContext: the converter context naming the field a value belongs to.
using System;
using System.ComponentModel;

namespace Sitecore.ContentSearch.Converters
{
    public class IndexFieldConverterContext : ITypeDescriptorContext
    {
        public IndexFieldConverterContext(string fieldName)
        {
            FieldName = fieldName;
        }

        public string FieldName { get; private set; }

        public IContainer Container => null;

        public object Instance => null;

        public PropertyDescriptor PropertyDescriptor => null;

        public void OnComponentChanged()
        {
        }

        public bool OnComponentChanging()
        {
            return true;
        }

        public object GetService(Type serviceType)
        {
            return null;
        }
    }
}
