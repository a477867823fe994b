/*
 * Relays a routed command such as Paste to a bound ICommand. It derives from FrameworkElement so
 * that Command and CommandParameter can be dependency properties with data bindings and a
 * DataContext of their own. CreateBinding produces the WPF CommandBinding that
 * RelayedCommandBindingsBehavior attaches to a control. Subclasses override CreateBinding and call
 * SetDataContext to point the bindings at the element the command was raised on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public class RelayedCommandBinding : FrameworkElement
    {
        // Dependency Properties
        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register("Command", typeof(ICommand), typeof(RelayedCommandBinding), new UIPropertyMetadata(null));
        public static readonly DependencyProperty CommandParameterProperty = DependencyProperty.Register("CommandParameter", typeof(object), typeof(RelayedCommandBinding), new UIPropertyMetadata(null));
        /// <summary>
        /// SourceCommand is the routed command that the created CommandBinding listens for, and
        /// subclasses fix it through the protected constructor.
        /// </summary>
        public static readonly DependencyProperty SourceCommandProperty = DependencyProperty.Register("SourceCommand", typeof(ICommand), typeof(RelayedCommandBinding), new UIPropertyMetadata(null));

        #region Helper Methods
        /// <summary>
        /// The execute handler marks the event handled even when no Command is bound, so the routed
        /// command goes no further.
        /// </summary>
        public virtual CommandBinding CreateBinding()
        {
            return new CommandBinding(SourceCommand,
                                        (t, u) => {
                                                            if (Command != null)
                                                                Command.Execute(CommandParameter);
                                                            u.Handled = true;
                                                        },
                                        (t, u) => {
                                                            // With no Command bound, CanExecute keeps its
                                                            // default of false and the query is left unhandled
                                                            // for bindings further up.
                                                            if (Command == null)
                                                                return;
                                                            u.CanExecute = Command.CanExecute(CommandParameter);
                                                            u.Handled = u.CanExecute;
                                                        }
                                        );
        }
        #endregion
        
        #region Public Properties
        public RelayedCommandBinding()
        {}

        protected RelayedCommandBinding(ICommand sourceCommand)
        {
            SourceCommand = sourceCommand;
        }

        public ICommand Command
        {
            get { return GetValue(CommandProperty) as ICommand; }
            set { SetValue(CommandProperty, value); }
        }

        public object CommandParameter
        {
            get { return GetValue(CommandParameterProperty); }
            set { SetValue(CommandParameterProperty, value); }
        }

        public ICommand SourceCommand
        {
            get { return (ICommand)GetValue(SourceCommandProperty); }
            set { SetValue(SourceCommandProperty, value); }
        }

        /// <summary>
        /// An ItemsControl becomes the DataContext itself, any other FrameworkElement lends its own
        /// DataContext, and other senders leave the current DataContext in place.
        /// </summary>
        protected void SetDataContext(object o)
        {
            if (o is ItemsControl)
                DataContext = o;
            else if (o is FrameworkElement)
                DataContext = ((FrameworkElement)o).DataContext;

            // Re-reads the CommandParameter binding at once, so the value read right after this
            // call reflects the new DataContext.
            BindingExpression be = GetBindingExpression(CommandParameterProperty);
            be?.UpdateTarget();

            GetBindingExpression(CommandProperty);
            be?.UpdateTarget();
        }

        #endregion

    }
}
