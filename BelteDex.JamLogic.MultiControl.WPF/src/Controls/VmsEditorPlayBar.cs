/*
 * Two lookless WPF controls whose appearance comes entirely from theme styles keyed to their own
 * types.
 */
using System.Windows;
using System.Windows.Controls;

namespace BelteDex.JamLogic.MultiControl.WPF.Controls;

public class VmsEditorPlayBar : Control
{
    static VmsEditorPlayBar()
    {
        // Without this override, WPF would look up the base Control style instead of one keyed to
        // this type.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(VmsEditorPlayBar), new FrameworkPropertyMetadata(typeof(VmsEditorPlayBar)));
    }
}

public class VmsEditorToolbarControl : Control
{
    static VmsEditorToolbarControl()
    {
        DefaultStyleKeyProperty.OverrideMetadata(typeof(VmsEditorToolbarControl), new FrameworkPropertyMetadata(typeof(VmsEditorToolbarControl)));
    }
}
