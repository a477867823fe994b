/*
 * Declares a window handle that offers modeless, modal and full-modal display, closing, access to
 * its data context and a nullable result.
 */
using System.Windows;

namespace BelteDex.JamLogic.Client.WpfInterface.Infrastructure
{
    public interface IWindow
    {
        void CloseWindow();
        void ShowModeless();
        void ShowModalWindow();
        bool? ShowModal();
        bool? ShowFullModal();
        object GetDataContext();
        bool? Result { get; set; }
    }
}
