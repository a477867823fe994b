/*
 * Builds a CommandBinding for SourceCommand whose handlers do not use a fixed command: they read a
 * command and a parameter attached to the target element through two attached properties and run
 * or query that command. Execution always marks the routed event handled, even when nothing runs.
 * The CanExecute query is marked handled only when the attached command can execute, so otherwise
 * the query keeps routing.
 */
using System.Windows;
using System.Windows.Input;

namespace BelteDex.JamLogic.Client.WpfInterface.Behaviors;

/// <summary>
/// Command binding factory which uses a variable command and parameter from the DataContext.
/// </summary>
public class ContextRelayedCommandBinding : RelayedCommandBinding
{
    /// <summary>
    /// Holds the command to relay; with the default null both handlers skip the call.
    /// </summary>
    public static readonly DependencyProperty RelayedCommandProperty =
        DependencyProperty.RegisterAttached("RelayedCommand", typeof (ICommand), typeof (ContextRelayedCommandBinding), new PropertyMetadata(null));

    public static readonly DependencyProperty ParameterProperty = DependencyProperty.RegisterAttached("Parameter", typeof(object), typeof(ContextRelayedCommandBinding), new PropertyMetadata(null));

    /// <summary>
    /// Creates and returns a command binding.
    /// </summary>
    public override CommandBinding CreateBinding()
    {
        return new CommandBinding(SourceCommand,
            delegate(object target, ExecutedRoutedEventArgs args)
            {
                // Only FrameworkElement targets are consulted; any other target falls through
                // without running anything.
                var element = target as FrameworkElement;

                if (element != null)
                {
                    var command = GetRelayedCommand(element);

                    if (command != null)
                    {
                        var parameter = GetParameter(element);
                        command.Execute(parameter);
                    }
                }
                // Set unconditionally, so routing stops here even when the target has no relayed
                // command.
                args.Handled = true;
            },
            delegate(object target, CanExecuteRoutedEventArgs args)
            {
                var element = target as FrameworkElement;

                if (element != null)
                {
                    var command = GetRelayedCommand(element);

                    if (command != null)
                    {
                        var parameter = GetParameter(element);
                        args.CanExecute = command.CanExecute(parameter);
                    }
                }
                // With no element or no command, CanExecute keeps its default false, so Handled
                // stays false and the query continues to ancestor bindings.
                args.Handled = args.CanExecute;
            });
    }

    public static ICommand GetRelayedCommand(DependencyObject obj)
    {
        return (ICommand)obj.GetValue(RelayedCommandProperty);
    }

    public static void SetRelayedCommand(DependencyObject obj, ICommand value)
    {
        obj.SetValue(RelayedCommandProperty, value);
    }

    public static object GetParameter(DependencyObject obj)
    {
        return obj.GetValue(ParameterProperty);
    }

    public static void SetParameter(DependencyObject obj, object value)
    {
        obj.SetValue(ParameterProperty, value);
    }
}
