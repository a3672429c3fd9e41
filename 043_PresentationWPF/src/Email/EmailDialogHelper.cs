/*
 * Event handler that opens the send-email dialog modally. If the argument is an EmailEventArg, its
 * attachment paths are first copied into the dialog's view model.
 */
using System;
using System.Windows;
using Presentation.WPF.Email.View;
using Presentation.WPF.Email.ViewModel;
using Kernel.dotnet.Email.Model;

namespace Presentation.WPF.Email
{
  public class EmailDialogHelper
  {
    public static void OpenViewSendEmailHandler(object sender, EventArgs emailEventArg)
    {
      Dlg_WPF_SendEmail sendEmailDialog = new Dlg_WPF_SendEmail();
      SendEmailVM vmodel = sendEmailDialog.DataContext as SendEmailVM;
      EmailEventArg emailArg = emailEventArg as EmailEventArg;
      if (vmodel != null && emailArg != null)
      {
        //Initilizing the email dialog with the items attachment paths
        vmodel.EmailMessage.AttachmentsPaths = emailArg.EmailMsg.AttachmentsPaths;
      }
      // ShowDialog blocks until the email window closes.
      sendEmailDialog.ShowDialog();
    }
  }
}
