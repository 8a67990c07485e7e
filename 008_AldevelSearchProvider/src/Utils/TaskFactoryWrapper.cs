using System;
using Aldevel.Framework.CNL;

namespace Aldevel.SearchProvider.Utils
{
	/// <summary>
	/// The task factory class.
	/// </summary>
	public class TaskFactoryWrapper : ITaskFactory
	{
		/// <summary>
		/// Starts a new task using the specified action.
		/// </summary>
		/// <param name="p_Action">The task action.</param>
		public void StartTask(Action p_Action)
		{
			Precondition.NotNull(p_Action, () => p_Action);

			// The task is fire-and-forget: nothing is returned or awaited, so exceptions thrown by
			// the action are not seen by the caller.
			System.Threading.Tasks.Task.Run(p_Action);
		}
	}
}
