/*
 * Installs a set of relayed command bindings and input bindings on a control when the behavior is
 * attached. The target is the associated object itself if it is an ItemsControl or Window, and
 * otherwise its nearest ListBoxItem or TreeViewItem ancestor. The target's existing bindings are
 * replaced by the ones declared on the behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using BelteDex.Controls;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors
{
    public class RelayedCommandBindingsBehavior : Behavior<FrameworkElement>
    {
        // Using a DependencyProperty as the backing store for InputBindings.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty InputBindingsProperty =
            DependencyProperty.Register("InputBindings", typeof(InputBindingCollection), typeof(RelayedCommandBindingsBehavior), new UIPropertyMetadata(null));

        public InputBindingCollection InputBindings
        {
            get { return (InputBindingCollection)GetValue(InputBindingsProperty); }
            set { SetValue(InputBindingsProperty, value); }
        }

        // Using a DependencyProperty as the backing store for CommandBindings.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty CommandBindingsProperty =
            DependencyProperty.Register("CommandBindings", typeof(RelayedCommandBindingCollection), typeof(RelayedCommandBindingsBehavior), new UIPropertyMetadata(null));

        public RelayedCommandBindingCollection CommandBindings
        {
            get { return (RelayedCommandBindingCollection)GetValue(CommandBindingsProperty); }
            set { SetValue(CommandBindingsProperty, value); }
        }

        /// <summary>
        /// Each instance gets its own empty collections, so items declared on one behavior are
        /// never shared with another.
        /// </summary>
        public RelayedCommandBindingsBehavior()
        {
            SetValue(InputBindingsProperty, new InputBindingCollection());
            SetValue(CommandBindingsProperty, new RelayedCommandBindingCollection());
        }

        #region Helper Methods
        protected override void OnAttached()
        {
            base.OnAttached();

            var associatedObject = AssociatedObject;
            FrameworkElement element = null;

            // If the associated object is neither kind and has no such ancestor, OnAttached
            // returns without changing anything.
            if (associatedObject is ItemsControl || associatedObject is Window)
                element = associatedObject;
            if (element == null)
            {
                element = associatedObject.TryFindParent<ListBoxItem>();
                if (element == null)
                    element = associatedObject.TryFindParent<TreeViewItem>();
            }
            if (element == null)
                return;

            // Clearing first removes any bindings the target already had, including ones set
            // elsewhere.
            element.CommandBindings.Clear();
            element.InputBindings.Clear();

            // Each RelayedCommandBinding is turned into a new CommandBinding through
            // CreateBinding, while input bindings are added as the same instances.
            if (CommandBindings != null)
                foreach (var cb in CommandBindings)
                    element.CommandBindings.Add(cb.CreateBinding());

            if (InputBindings != null)
                foreach (InputBinding ib in InputBindings)
                    element.InputBindings.Add(ib);

            // Asks WPF to requery CanExecute so that commands reflect the new bindings right away.
            CommandManager.InvalidateRequerySuggested();

        }
        #endregion
    }
}
