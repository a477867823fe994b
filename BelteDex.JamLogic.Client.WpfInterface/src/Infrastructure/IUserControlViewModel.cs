namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    /// <summary>
    /// Marks view models of controls hosted inside a window (toolbar, task list, lanterns); unlike
    /// IViewModel they have no window of their own.
    /// </summary>
    public interface IUserControlViewModel
    {
    }
}
