/*
 * Starts a move drag from a tree, list, grid or other element once the left button is held and the
 * pointer has travelled past the system drag distance. Each press records where it happened and
 * whether it hit a scrollbar, and the pointer's moves are then watched until the button is
 * released. A move that passes those checks takes the current selection or data context and
 * converts it to containers. It then passes the result to DoDragDrop under the clipboard operation
 * format, which DropBehavior reads back.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using BelteDex.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;
using BelteDex.JamLogic.Client.WpfInterface.Converters;
using BelteDex.JamLogic.Model.Containers;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public class DragBehavior : Behavior<FrameworkElement>
    {
        protected override void OnAttached()
        {
            base.OnAttached();
            // Both locals are shared by the press handler and the move filter, and every press
            // overwrites both before any move of that press is tested.
            var startPoint = new Point(0, 0);
            var isNotScrollbar = true;
            var element = AssociatedObject;
            var move = Observable.FromEventPattern<MouseEventHandler, MouseEventArgs>(
                h => element.MouseMove += h,
                h => element.MouseMove -= h);
            var down = Observable.FromEventPattern<MouseButtonEventHandler, MouseEventArgs>(
                h => element.PreviewMouseLeftButtonDown += h,
                h => element.PreviewMouseLeftButtonDown -= h);
            var up = Observable.FromEventPattern<MouseButtonEventHandler, MouseEventArgs>(
                h => element.MouseLeftButtonUp += h,
                h => element.MouseLeftButtonUp -= h);

            down.Do(t =>
            {
                // A press whose original source has a ScrollBar ancestor, as TryFindParent
                // reports, blocks dragging for that press, while a source that is not a
                // DependencyObject allows it.
                if (t.EventArgs.OriginalSource is DependencyObject)
                    isNotScrollbar = (t.EventArgs.OriginalSource as DependencyObject).TryFindParent<ScrollBar>() == null;
                else
                    isNotScrollbar = true;
                // Example: with a threshold of 4 and a press at (10,10), a move to (13,13) lies
                // about 4.24 away and starts a drag, while the press event replayed by StartWith
                // lies 0 away and never passes the filter.
                startPoint = t.EventArgs.GetPosition(element);
            })
            .SelectMany(start => move
                .StartWith(start)
                .Where(t =>
                        isNotScrollbar &&
                        t.EventArgs.LeftButton == MouseButtonState.Pressed &&
                        (startPoint - t.EventArgs.GetPosition(element)).Length > SystemParameters.MinimumHorizontalDragDistance)
                .TakeUntil(up))
            .SubscribeEx(t =>
            {
                var source = GetDragDataContext(element);

                IValueConverter converter;
                // A multi-select ListBox or DataGrid yields its SelectedItems collection, so the
                // plural converter is chosen for it.
                if (source is IEnumerable)
                    converter = new ObjectsToContainersConverter();
                else
                    converter = new ObjectToContainerConverter();
                source = converter.Convert(source, null, null, null);

                // Nothing is dragged when conversion gives null or either folder type, but the
                // move is still marked handled below.
                if ((source != null) && 
                    (!(source is AutoAssignDeviceFolder)) && 
                    (!(source is ExternalWorkzoneFolder)))
                    DragDrop.DoDragDrop(AssociatedObject, new DataObject(ClipboardOperation.Format, source), DragDropEffects.Move);

                t.EventArgs.Handled = true;
            });
        }

        /// <summary>
        /// Multi-select ListBox and DataGrid return their SelectedItems collection, while
        /// single-select ones and TreeView return one item.
        /// </summary>
        private object GetDragDataContext(FrameworkElement element)
        {
            if (element is TreeView treeview)
                return treeview.SelectedItem;
            else if (element is ListBox listbox)
            {
                if (listbox.SelectionMode == System.Windows.Controls.SelectionMode.Single)
                    return listbox.SelectedItem;
                else
                    return listbox.SelectedItems;
            }
            else if (element is DataGrid datagrid)
            {
                if (datagrid.SelectionMode == DataGridSelectionMode.Single)
                    return datagrid.SelectedItem;
                else
                    return datagrid.SelectedItems;
            }
            else
                return element.DataContext;
        }
    }
}
