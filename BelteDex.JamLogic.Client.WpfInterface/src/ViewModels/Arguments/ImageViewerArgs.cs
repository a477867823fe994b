/*
 * Carries a URL, a window title, and a user name and password for the image viewer, all as plain
 * strings set by the constructor.
 */
namespace BelteDex.JamLogic.Client.WpfInterface.ViewModels.Arguments;

using Infrastructure;

public class ImageViewerArgs : ViewModelArgs
{
    public ImageViewerArgs(string url, string title, string username, string password)
    {
        Url = url;
        Title = title;
        Username = username;
        Password = password;
    }

    public string Url { get; set; }
    public string Title { get; set; }
    public string Username { get; set; }
    public string Password { get; set; }
}
