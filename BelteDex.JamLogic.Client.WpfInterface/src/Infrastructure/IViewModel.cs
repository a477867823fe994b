/*
 * Declares the view-model contract: each view model holds a settable IWindow reference.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    public interface IViewModel
    {
        IWindow Window { get; set; }
    }
}
