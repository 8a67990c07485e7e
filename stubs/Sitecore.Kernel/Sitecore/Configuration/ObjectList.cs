// Stand-in for the host's Sitecore.Configuration.ObjectList: a configured list of objects and the name of the method that receives them.
using System.Collections.Generic;

namespace Sitecore.Configuration
{
    public class ObjectList : List<object>
    {
        public ObjectList()
        {
        }

        public ObjectList(string methodName)
        {
            MethodName = methodName;
        }

        public string MethodName { get; set; }
    }
}
