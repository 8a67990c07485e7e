namespace Aldevel.Framework.Synchronization
{
  // Interface for action delayer. Which delays the action call until a timeout is raised.
  // Each entity is stored and the timeout is started. When the timeout expires, we check 
  // the entities on which the action should be applied.
  public interface IActionDelayer<in T>
  {
    // Informs the action delayer of the entity to delay the execution of the action.
    void Delay(T p_Entity);
  }
}
