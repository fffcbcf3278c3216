/*
 * Wraps a delegate as a WPF command: Execute calls the action, and CanExecute asks the optional
 * predicate.
 */
using System;
using System.Windows.Input;

namespace TelroFen.Revit.SmartBrowserDock.UI.Base
{
    /// <summary>
    /// A command that runs an action, when its can-execute check, if any, allows it.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> _execute;
        private readonly Func<object, bool> _canExecute;

        public RelayCommand(Action<object> execute) : this(execute, null)
        {
        }

        public RelayCommand(Action<object> execute, Func<object, bool> canExecute)
        {
            _execute = execute;
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            // With no predicate the command is always enabled; Execute does not check this itself.
            return _canExecute == null || _canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            _execute(parameter);
        }

        /// <summary>
        /// Nothing raises this automatically; callers call it when the predicate's answer may have
        /// changed, so bound controls ask CanExecute again.
        /// </summary>
        public void OnCanExecuteChanged()
        {
            CanExecuteChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
