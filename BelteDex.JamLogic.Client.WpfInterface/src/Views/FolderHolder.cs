/*
 * Holds a single integer folder value in a settable property.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    public class FolderHolder
    {
        public int Folder { get; set; }
    }
}
