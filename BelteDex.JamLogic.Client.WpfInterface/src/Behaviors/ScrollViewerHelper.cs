using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public static class ScrollViewerHelper
    {
        #region FixMouseWheel
        public static readonly DependencyProperty FixMouseWheelProperty =
            DependencyProperty.RegisterAttached(
                "FixMouseWheel",
                typeof(bool),
                typeof(ScrollViewerHelper),
                new PropertyMetadata(OnFixMouseWheelChanged)
            );

        public static bool GetFixMouseWheel(ScrollViewer scrollViewer)
            => (bool)scrollViewer?.GetValue(FixMouseWheelProperty);

        public static void SetFixMouseWheel(ScrollViewer scrollViewer, bool value)
            => scrollViewer?.SetValue(FixMouseWheelProperty, value);

        // parentEventReceiver is used to hold the parent FrameworkElement which has 
        // scrolling i/p (e.g. nested ScrollViewers).
        // When we can't scroll in the direction of the wheel we pass the event up up the tree.
        private static void OnFixMouseWheelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ScrollViewer scrollViewer))
                return;

            // The viewer still handles the original event; the copy only adds scrolling in the
            // logical parent. With no logical parent, as inside a template, nothing is passed on.
            scrollViewer.PreviewMouseWheel += (s2, e2) =>
            {
                var parentEventReceiver = scrollViewer.Parent as UIElement;
                bool isTopOrBottom = HitTopOrBottom(e2.Delta, scrollViewer);
                if (parentEventReceiver == null || !isTopOrBottom)
                    return;
                // To avoid infinite loop, we create a new event
                // instead of using e2.Handled = false;
                var arg = Copy(e2);
                parentEventReceiver.RaiseEvent(arg);
            };
        }


       
        // Returns true iff we are scrolling beyond the top or bottom of the viewer.
        private static bool HitTopOrBottom(double delta, ScrollViewer scrollViewer)
        {
            // Vertical wins when both bars are visible. Positive Delta is wheel-up. With
            // ScrollableHeight 300, offset 300 and Delta -120, the bottom is hit.
            if (scrollViewer.ComputedVerticalScrollBarVisibility == Visibility.Visible)
            {
                // Cases:
                // Top/up and scrolling up         / scrolling toward top.
                // Bottom/down and scrolling down  / scrolling toward bottom.
                bool hitTop = (scrollViewer.ContentVerticalOffset == 0) && delta > 0;
                // Exact comparison: an offset only close to the end does not count as the end.
                bool hitBottom =
                    (scrollViewer.ContentVerticalOffset == scrollViewer.ScrollableHeight)
                    && delta < 0;
                return hitTop || hitBottom;
            }
            if (scrollViewer.ComputedHorizontalScrollBarVisibility == Visibility.Visible)
            {
                // Cases:
                // left edge and scrolling left  / scrolling toward beginning.
                // right edge and scrolling right/ scrolling toward end.
                bool hitBegin
                    = (scrollViewer.ContentHorizontalOffset == 0) && delta > 0;
                bool hitEnd
                    = (scrollViewer.ContentHorizontalOffset == scrollViewer.ScrollableWidth)
                    && delta < 0;
                return hitBegin || hitEnd;
            }
            // With no visible scrollbar, every wheel turn counts as an edge hit and goes to the
            // parent.
            return true;
        }

        private static MouseWheelEventArgs Copy(MouseWheelEventArgs e)
        {
            var result = new MouseWheelEventArgs(
                e.MouseDevice, e.Timestamp, e.Delta);
            // RaiseEvent needs RoutedEvent set. The bubbling MouseWheel doesn't run this preview
            // handler again.
            result.RoutedEvent = UIElement.MouseWheelEvent;
            result.Source = e.Source;
            return result;
        }
        #endregion

        #region UseHorizontalScrolling
        public static readonly DependencyProperty WheelScrollsHorizontallyProperty =
            DependencyProperty.RegisterAttached("WheelScrollsHorizontally", typeof(bool),
                typeof(ScrollViewerHelper), new PropertyMetadata(false,
                        UseHorizontalScrollingChangedCallback));

        private static void UseHorizontalScrollingChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Anything but a UIElement throws at once, so misuse shows up when the XAML loads.
            var uiElement = d as UIElement;
            if (uiElement == null)
                throw new System.Exception("Attached property must be used with UIElement.");

            if ((bool)e.NewValue)
                uiElement.PreviewMouseWheel += OnPreviewMouseWheel;
            else
                uiElement.PreviewMouseWheel -= OnPreviewMouseWheel;
        }

        private static void OnPreviewMouseWheel(object sender, MouseWheelEventArgs args)
        {
            // Only a ScrollViewer scrolls; on any other element the wheel passes through
            // unchanged.
            var scrollControl = sender as ScrollViewer;
            if (scrollControl == null)
                return;

            // Perform horizontal scrolling.
            if (args.Delta < 0)
                scrollControl.LineRight();
            else
                scrollControl.LineLeft();

            // Stops the default vertical scroll.
            args.Handled = true;
        }

        public static void SetWheelScrollsHorizontally(UIElement element, bool value)
        {
            element.SetValue(WheelScrollsHorizontallyProperty, value);
        }

        public static bool GetWheelScrollsHorizontally(UIElement element)
        {
            return (bool)element.GetValue(WheelScrollsHorizontallyProperty);
        }
        #endregion
    }
}
