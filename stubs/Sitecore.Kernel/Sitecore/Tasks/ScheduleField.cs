// Stand-in for the host's Sitecore.Tasks.ScheduleField: the schedule of a task item.
using Sitecore.Data.Fields;

namespace Sitecore.Tasks
{
    public class ScheduleField : CustomField
    {
        public ScheduleField(Field innerField) : base(innerField)
        {
        }
    }
}
