/*
 * Lets a WPF view send an email only when the view model has no errors and a non-empty title and
 * body, then hands the command parameter to the view model's SendEmail.
 */
using Kernel.dotnet.Email.Model;
using Presentation.WPF.Email.ViewModel;
using System;
using System.Windows.Input;

namespace Presentation.WPF.Email.ViewModel.Commands
{
    public class SendEmailCommand : ICommand
    {
        public SendEmailVM VM { get; set; }

        public SendEmailCommand(SendEmailVM vm)
        {
            VM = vm;
        }

        /// <summary>
        /// Uses CommandManager.RequerySuggested, so WPF re-checks CanExecute on its own requery
        /// cycle.
        /// </summary>
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            if (VM.HasErrors)
                return false;

            if (string.IsNullOrEmpty(VM.Body) || string.IsNullOrEmpty(VM.Title))
                return false;

            return true;
        }

        public void Execute(object parameter)
        {
            // A parameter of another type throws InvalidCastException here.
            var eMsg = (EmailMessage)parameter;
            VM.SendEmail(eMsg);
        }
    }
}
