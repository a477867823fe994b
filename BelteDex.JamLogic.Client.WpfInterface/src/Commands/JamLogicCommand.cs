/*
 * Wraps delegates as a WPF ICommand: a predicate decides whether the command is available, and
 * either a synchronous or a Task-returning action runs on execution. The constructor used decides
 * which action field is set. Availability changes come from CommandManager.RequerySuggested rather
 * than being raised by the command itself.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace BelteDex.JamLogic.Client.WpfInterface.Commands
{
    public class JamLogicCommand : ICommand
    {
        private readonly Func<object, bool> _canExecute;
        private readonly Action<object> _command;
        private readonly Func<object, Task> _commandAsync;

        public JamLogicCommand(Func<object, bool> canExecute, Action<object> command)
        {
            _canExecute = canExecute;
            _command = command;
        }

        public JamLogicCommand(Func<object, bool> canExecute, Func<object, Task> command)
        {
            _canExecute = canExecute;
            _commandAsync = command;
        }

        public static ICommand Create(Func<object, bool> canExecute, Action<object> execute)
        {
            return new JamLogicCommand(canExecute, execute);
        }

        public static ICommand CreateAsync(Func<object, bool> canExecute, Func<object, Task> execute)
        {
            return new JamLogicCommand(canExecute, execute);
        }

        public bool CanExecute(object parameter)
        {
            // Both constructors store the predicate without a check, so it must be non-null when
            // WPF queries availability.
            return _canExecute.Invoke(parameter);
        }

        /// <summary>
        /// Being async void lets ICommand's void Execute await the Task, but callers cannot await
        /// completion.
        /// </summary>
        public async void Execute(object parameter)
        {
            if (_command != null)
            {
                _command.Invoke(parameter);
            }
            else if (_commandAsync != null)
            {
                await _commandAsync.Invoke(parameter);
            }
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers join the global requery event, so WPF re-runs CanExecute whenever
            // CommandManager suggests it.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }
    }
}
