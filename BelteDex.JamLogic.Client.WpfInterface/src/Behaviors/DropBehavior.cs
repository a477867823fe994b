/*
 * Lets an element accept drops made by DragBehavior and pass them to a bound command. DragOver and
 * Drop both build a PasteCommandArgs from the dragged payload and the data context under the
 * pointer. They convert that destination to a container unless it is a
 * FilteredDeviceListViewModel, then ask Command.CanExecute. DragOver only shows a no-drop effect
 * when the command refuses, while Drop runs the command.
 */
using System.Reactive.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using BelteDex.Controls;
using BelteDex.JamLogic.Client.WpfInterface.ClipboardOperations;
using BelteDex.JamLogic.Client.WpfInterface.Converters;


namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public class DropBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// The bound command is queried during DragOver and run on Drop, each time with a
        /// PasteCommandArgs argument.
        /// </summary>
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(DropBehavior), new PropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(DropBehavior), new PropertyMetadata(null));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        /// <summary>
        /// Finds the drop target's data item from the element under the pointer. For ListBox and
        /// TreeView it is the nearest enclosing item container's DataContext, for DataGrid it is
        /// the grid's own DataContext rather than a row's, and otherwise it is the element's own
        /// DataContext.
        /// </summary>
        private object GetDataContext(FrameworkElement element)
        {
            object dataContext = null;

            if (AssociatedObject is ListBox)
            {
                // A parent that is not the AssociatedObject
                var parent = element.TryFindParent<ListBoxItem>();
                // The result stays null when the pointer is inside no ListBoxItem, for example
                // over empty space in the list.
                if (parent != null)
                    dataContext = parent.DataContext;
            }
            else if (AssociatedObject is DataGrid)
            {
                dataContext = AssociatedObject?.DataContext;
            }
            else if (AssociatedObject is TreeView)
            {
                // A parent that is not the AssociatedObject
                var parent = element.TryFindParent<TreeViewItem>();
                if (parent != null)
                    dataContext = parent.DataContext;
            }
            else
            {
                dataContext = element.DataContext;
            }

            return dataContext;
        }

        protected override void OnAttached()
        {
            base.OnAttached();
            // Create Observable subscriptions to events registered with the Reactive Extensions RX observables
            var element = AssociatedObject;
            var dragOver = Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => element.DragOver += h,
                h => element.DragOver -= h);
            var drop = Observable.FromEventPattern<DragEventHandler, DragEventArgs>(
                h => element.Drop += h,
                h => element.Drop -= h);
            dragOver.SubscribeEx(e =>
            {
                if (Command == null)
                    return;
                // IsCutOperation is set to true here, matching the Move effect that DragBehavior
                // requests.
                var pasteParameter = new PasteCommandArgs(e.EventArgs.Data.GetData(ClipboardOperation.Format), GetDataContext(e.EventArgs.OriginalSource as FrameworkElement), true);
                // This is a root so transform device to container for compatibility
                if ((pasteParameter.Destination == null) || (pasteParameter.Destination.GetType() != typeof (Views.UserControls.FilteredDeviceListViewModel)))
                {
                    var converter = new ObjectToContainerConverter();
                    pasteParameter.Destination = converter.Convert(pasteParameter.Destination, null, null, null);
                }
                // When the command refuses, Effects becomes None, and when it accepts, the effects
                // offered by the drag source are left as they are. Once a command exists, the
                // event is marked handled either way.
                if (!Command.CanExecute(pasteParameter))
                {
                    e.EventArgs.Effects = DragDropEffects.None;
                }
                e.EventArgs.Handled = true;
            });

            drop.SubscribeEx(e =>
            {
                var pasteParameter = new PasteCommandArgs(e.EventArgs.Data.GetData(ClipboardOperation.Format), GetDataContext(e.EventArgs.OriginalSource as FrameworkElement), true);
                // This is a root so transform device to container for compatibility
                if ((pasteParameter.Destination == null) || (pasteParameter.Destination.GetType() != typeof(Views.UserControls.FilteredDeviceListViewModel)))
                {
                    var converter = new ObjectToContainerConverter();
                    pasteParameter.Destination = converter.Convert(pasteParameter.Destination, null, null, null);
                }
                // Unlike in DragOver, the arguments are built before Command is checked for null,
                // and the event stays unhandled when nothing is executed.
                if (Command == null || !Command.CanExecute(pasteParameter))
                    return;
                Command.Execute(pasteParameter);

                e.EventArgs.Handled = true;
            });
        }
    }

    /// <summary>
    /// Destination has a public setter so the behaviors can replace the raw data context with its
    /// converted container after construction.
    /// </summary>
    public class PasteCommandArgs
    {
        public PasteCommandArgs(object source, object destination, bool isCutOperation)
        {
            Source = source;
            Destination = destination;
            IsCutOperation = isCutOperation;
        }

        public object Source { get; set; }
        public object Destination { get; set; }
        public bool IsCutOperation { get; set; }
    }
}
