/*
 * Code-behind for the device settings window. When the window is loaded, it gives the view model
 * the height of the screen holding the window, converted from pixels into device-independent
 * units.
 */
using System.Windows;
using System.Windows.Controls;
using BelteDex.JamLogic.Client.WpfInterface.Infrastructure;
using BelteDex.JamLogic.Client.WpfInterface.ViewModels;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Threading;

namespace BelteDex.JamLogic.Client.WpfInterface.Views
{
    /// <summary>
    /// Interaction logic for DeviceSettingsWindow.xaml
    /// </summary>
    public partial class DeviceSettingsWindow : JamLogicWindow
    {
        public DeviceSettingsWindow(DeviceSettingsViewModel viewModel) : base(viewModel)
        {
            // The handler is attached before InitializeComponent, but it runs only on Loaded, when
            // the window has a presentation source and a native handle.
            this.Loaded 
                += (sender, e) =>
                       {
                           var src = PresentationSource.FromVisual(CurrentWindow);

                           // Without a source or composition target there is no DPI transform, so
                           // ScreenHeight is left unchanged.
                           if (src == null || src.CompositionTarget == null)
                           {
                               return;
                           }

                           var p = new WindowInteropHelper(CurrentWindow);
                           var s = System.Windows.Forms.Screen.FromHandle(p.Handle);

                           // Pixels are divided by the vertical DPI scale. For example, a
                           // 2160-pixel-high screen at 150% scaling gives M22 = 1.5, so 2160 / 1.5
                           // = 1440.
                           viewModel.ScreenHeight = (int)(s.Bounds.Height / src.CompositionTarget.TransformToDevice.M22);
                       };
            this.InitializeComponent();
        }
    }
}
