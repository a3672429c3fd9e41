/*
 * ICommand that closes the window passed to its constructor. It can always execute and does
 * nothing when that window is null.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace Presentation.WPF.Email.ViewModel.Commands
{
  public class CloseWindowCommand : ICommand
  {
    private readonly Window _window;

    public CloseWindowCommand(Window window)
    {
      _window = window;
    }

    /// <summary>
    /// Forwarding to CommandManager.RequerySuggested lets WPF re-query CanExecute on its own input
    /// events.
    /// </summary>
    public event EventHandler CanExecuteChanged
    {
      add { CommandManager.RequerySuggested += value; }
      remove { CommandManager.RequerySuggested -= value; }
    }

    public bool CanExecute(object parameter)
    {
      return true; //All parameters are ok
    }

    public void Execute(object parameter)
    {
      if (_window != null)
      {
        _window.Close();
      }
    }
  }
}
