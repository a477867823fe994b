namespace BelteDex.JamLogic.Client.WpfInterface.Views.UserControls
{
    /// <summary>
    /// The view model of a filtered device list (a list root). DropBehavior hands it to the paste
    /// command as the destination as it is, where any other destination is first converted to its
    /// container.
    /// </summary>
    public class FilteredDeviceListViewModel
    {
    }
}
