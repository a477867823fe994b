/*
 * Holds the audio file string passed to and from the audio file chooser dialog.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

public class ChooseAudioFileArgs : ViewModelArgs
{
    public string AudioFile { get; set; }
}
