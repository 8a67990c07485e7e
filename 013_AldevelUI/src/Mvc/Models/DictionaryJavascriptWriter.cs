/*
 * Passes each dictionary to the base JavaScript writer unchanged, so the base class alone decides
 * how it is serialized.
 */
#region

using System.Collections.Generic;
using System;

#endregion

namespace Aldevel.UI.Mvc.Models
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DictionaryJavascriptWriter<TKey, TValue> : BaseJavaScriptWriter<IDictionary<TKey, TValue>>
    {
        protected override object GetObjectToSerialize(IDictionary<TKey, TValue> p_Instance)
        {
            return p_Instance;
        }
    }
}
