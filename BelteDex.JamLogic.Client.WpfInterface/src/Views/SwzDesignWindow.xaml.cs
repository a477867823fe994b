/*
 * Code-behind for a design window that, once loaded, stores the height of its current screen on
 * the view model in device-independent units. It also asks before closing whenever the view model
 * reports unsaved changes, and lets a scroll bar set the horizontal offset of the scroll viewer
 * held in its Tag.
 */
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;

using BelteDex.JamLogic.Client.WpfInterface.ViewModels;

using WinFormsScreen = System.Windows.Forms.Screen;

namespace BelteDex.JamLogic.Client.WpfInterface.Views;

public partial class SwzDesignWindow
{
    public SwzDesignWindow(SwzDesignViewModel viewModel)
        : base(viewModel)
    {
        // This runs on Loaded because the window has no presentation source or native handle
        // before it is shown.
        Loaded += (_, _) =>
        {
            var source = PresentationSource.FromVisual(CurrentWindow);
            // Without a composition target there is no DPI transform, so ScreenHeight is left
            // unchanged.
            if (source == null || source.CompositionTarget == null)
            {
                return;
            }

            WindowInteropHelper wih = new(CurrentWindow);
            var currentWindow = WinFormsScreen.FromHandle(wih.Handle);
            // M22 is the vertical device-pixel scale, so a 2160-pixel-high screen at 150% scaling
            // (M22 = 1.5) gives 1440.
            viewModel.ScreenHeight = (int)(currentWindow.Bounds.Height / source.CompositionTarget.TransformToDevice.M22);
        };

        // NoDirty is raised only while InitializeComponent runs, so values pushed during XAML
        // loading and binding setup happen with it set.
        viewModel.NoDirty = true;
        this.InitializeComponent();
        viewModel.NoDirty = false;

        Closing += (sender, args) =>
        {
            if (viewModel == null || !viewModel.HaveDirtyFlag())
            {
                return;
            }
            var result = JlContext.MessageBox.Show
            (
                LocalizationResource.UnsavedChanges,
                LocalizationResource.Warning,
                TaskDialogInterop.TaskDialogCommonButtons.YesNo,
                TaskDialogInterop.TaskDialogIcon.Information
           );

            // Any answer other than No lets the window close; only No cancels the close.
            if (result != TaskDialogInterop.TaskDialogSimpleResult.No)
            {
                return;
            }

            args.Cancel = true;
        };
    }

    /// <summary>
    /// Nothing happens unless the sender is a ScrollBar whose Tag holds a ScrollViewer; the bar's
    /// new value becomes the viewer's horizontal offset.
    /// </summary>
    private void MyScrollBar_OnScroll(object sender, ScrollEventArgs e)
    {
        ((sender as ScrollBar)?.Tag as System.Windows.Controls.ScrollViewer)?.ScrollToHorizontalOffset(e.NewValue);
    }
}
