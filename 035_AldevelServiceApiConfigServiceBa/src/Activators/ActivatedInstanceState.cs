/*
 * Names of configuration files an activation left alone and those it enabled.
 */
using System.Collections.Generic;

namespace Aldevel.Service.Api.ConfigServiceBase.Activators
{
    public class ActivatedInstanceState
    {
        public IList<string> SkippedFiles { get; set; }
        public IList<string> EnabledFiles { get; set; }
    }
}
