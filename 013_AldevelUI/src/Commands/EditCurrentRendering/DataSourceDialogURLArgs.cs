/*
 * Carries the state of a pipeline that works out a data source dialog URL: the client parameters
 * and field descriptor list are fixed at construction, while the dialog URL and the data source
 * item are settable along the way.
 */
using Aldevel.Framework.CNL;
using Aldevel.Framework.Items;
using Sitecore.Pipelines;
using System;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Aldevel.UI.Commands.EditCurrentRendering
{
    [Obsolete("This class will be removed in version 5 of Aldevel for Sitecore.")]
    public class DataSourceDialogURLArgs : PipelineArgs
    {
        public string DialogURL { get; set; }
        public NameValueCollection ClientParameters { get; private set; }
        public IItem DataSource { get; set; }
        public IList<IFieldDescriptor> FieldDescriptors { get; private set; }

        /// <summary>
        /// Without a descriptor list, the args start with a new empty list, so FieldDescriptors is
        /// never null and callers can add to it directly.
        /// </summary>
        public DataSourceDialogURLArgs(NameValueCollection p_ClientParameters)
            : this(p_ClientParameters, new List<IFieldDescriptor>())
        {
        }

        public DataSourceDialogURLArgs(NameValueCollection p_ClientParameters, IList<IFieldDescriptor> p_FieldDescriptors)
        {
            // Both arguments go through Precondition.NotNull before anything is stored.
            Precondition.NotNull(p_ClientParameters, () => () => p_ClientParameters);
            Precondition.NotNull(p_FieldDescriptors, () => () => p_FieldDescriptors);

            ClientParameters = p_ClientParameters;
            FieldDescriptors = p_FieldDescriptors;
        }
    }
}
