using System;
using System.Windows.Input;

namespace RoomsHost.Utils
{
    /// <summary>
    /// 基础实现命令
    /// </summary>
    internal class BaseCommand : ICommand
    {
        /// <summary>
        /// 可以执行方法
        /// </summary>
        private Func<bool> _canExecute;
        /// <summary>
        /// 执行方法
        /// </summary>
        private Action _action;

        /// <summary>
        /// 基础实现命令
        /// </summary>
        /// <param name="action">执行的方法</param>
        /// <param name="canExecute">是否可以执行</param>
        public BaseCommand(Action action, Func<bool> canExecute)
        {
            this._action = action;
            this._canExecute = canExecute;
        }

        /// <summary>
        /// This is tied to CommandManager.RequerySuggested, so WPF re-queries CanExecute on its own
        /// input events. There is no way to raise it directly for this command.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// 判断是否可以执行
        /// </summary>
        /// <param name="parameter">参数</param>
        /// <returns></returns>
        public bool CanExecute(object parameter)
        {
            // canExecute must be non-null. The command parameter is ignored by both CanExecute and
            // Execute.
            return _canExecute();
        }

        /// <summary>
        /// 执行命令
        /// </summary>
        /// <param name="parameter">命令参数</param>
        public void Execute(object parameter)
        {
            _action();
        }
    }

}
