/*
 * Base class for commands bound to the main window. Each constructor stores the window and adds a
 * CommandBinding for this command to the window's CommandBindings, so WPF routes Executed and
 * CanExecute queries to the private handlers here. Those handlers forward to the virtual
 * CanExecute and the abstract Execute. Subclasses therefore supply only these two methods.
 */
using System.Windows.Input;
using VALRELIO.Gui;

namespace VALRELIO.Commands
{
    public abstract class AbstractCommand : RoutedUICommand
    {
        protected MainWindow MainWindow { get; set; }

        public AbstractCommand(MainWindow mainWindow, string text, string name, InputGestureCollection inputGestures)
            : base(text, name, typeof(MainWindow), inputGestures)
        {
            this.MainWindow = mainWindow;
            this.MainWindow.CommandBindings.Add(new CommandBinding(this, CommandBinding_Executed, CommandBinding_CanExecute));
        }

        public AbstractCommand(MainWindow mainWindow, string text, string name)
            : base(text, name, typeof(MainWindow))
        {
            this.MainWindow = mainWindow;
            this.MainWindow.CommandBindings.Add(new CommandBinding(this, CommandBinding_Executed, CommandBinding_CanExecute));
        }

        private void CommandBinding_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            (e.Command as AbstractCommand).Execute(e.Parameter);
        }

        private void CommandBinding_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = (e.Command as AbstractCommand).CanExecute();
        }

        /// <summary>
        /// By default the command is always enabled; subclasses override this to depend on grid or
        /// selection state.
        /// </summary>
        public virtual bool CanExecute()
        {
            return true;
        }

        public abstract void Execute(object parameter);
    }
}
