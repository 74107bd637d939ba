// Stand-in for Xamarin.CommunityToolkit.ObjectModel.AsyncCommand and AsyncCommand<T>: an ICommand that runs an async delegate.
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Xamarin.CommunityToolkit.ObjectModel
{
    public class AsyncCommand : ICommand
    {
        readonly Func<Task> execute;

        public AsyncCommand(Func<Task> execute) => this.execute = execute ?? throw new ArgumentNullException(nameof(execute));

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter) => await execute();
    }

    public class AsyncCommand<T> : ICommand
    {
        readonly Func<T, Task> execute;

        public AsyncCommand(Func<T, Task> execute) => this.execute = execute ?? throw new ArgumentNullException(nameof(execute));

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public async void Execute(object parameter) => await execute(parameter == null ? default : (T)parameter);
    }
}
