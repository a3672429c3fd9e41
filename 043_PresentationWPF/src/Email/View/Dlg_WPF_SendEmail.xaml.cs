/*
 * Send-email window that sets as its data context a SendEmailVM created with a reference to the
 * window.
 */
using System.Windows;
using Presentation.WPF.Email.ViewModel;

namespace Presentation.WPF.Email.View
{
  public partial class Dlg_WPF_SendEmail : Window
  {
    public Dlg_WPF_SendEmail()
    {
      InitializeComponent();

      DataContext = new SendEmailVM(this);
    }
  }
}
