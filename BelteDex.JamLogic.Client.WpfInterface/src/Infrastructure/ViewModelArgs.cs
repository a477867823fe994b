namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    /// <summary>
    /// Base of the parameter objects handed to IViewModelFactory.Create; a window's Args class
    /// carries its input in and, for dialogs, its answer out.
    /// </summary>
    public abstract class ViewModelArgs
    {
    }
}
