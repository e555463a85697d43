using System;
using System.Windows.Input;

namespace WeldeNorHelper
{
    /// <summary>
    /// A menu command: runs the given action, enabled while the given test holds (always, without
    /// one). MenuHeader and MenuToolTip are the text of the command's menu item.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object> execute;
        private readonly Predicate<object> canExecute;

        public RelayCommand(Action<object> execute, Predicate<object> canExecute = null)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public string MenuHeader { get; set; }
        public string MenuToolTip { get; set; }

        /// <summary>
        /// WPF asks again whenever its command manager suggests it.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter) => canExecute == null || canExecute(parameter);

        public void Execute(object parameter) => execute(parameter);
    }
}
