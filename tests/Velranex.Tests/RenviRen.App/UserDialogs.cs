using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Velranex.Tests.VelranexPart;

namespace Velranex.Tests.RenviRenApp
{
    /// <summary>
    /// What a user does in the dialogs that a step opens: a file dialog gets the file name typed in
    /// and its OK button pressed, a message box is read and closed, any other dialog is handed to
    /// the given action.
    /// </summary>
    internal static class UserDialogs
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// Runs the step and returns the texts of the message boxes it showed.
        /// </summary>
        public static List<string> Answer(Action step, string fileName = null, Action<Form> dialog = null)
        {
            var messages = new List<string>();
            Exception failure = null;
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form shown = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                    if (shown == null)
                        return;
                    try
                    {
                        if (shown.GetType().Name == "MessageBoxForm")
                        {
                            messages.Add(StartTests.MessageText(shown));
                            shown.Close();
                        }
                        else if (shown.GetType().Name == "DialogForm" && fileName != null)
                        {
                            object fileDialog = shown.GetType().GetField("owner", Private).GetValue(shown);
                            ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Private).GetValue(fileDialog)).Text = fileName;
                            ((Button)typeof(FileDialog).GetField("openSaveButton", Private).GetValue(fileDialog)).PerformClick();
                        }
                        else
                        {
                            dialog?.Invoke(shown);
                            if (shown.Visible)
                                shown.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        failure = failure ?? ex;
                        shown.Close();
                    }
                };
                timer.Start();
                step();
            }
            if (failure != null)
                throw new Exception("A dialog could not be answered.", failure);
            return messages;
        }

        /// <summary>
        /// The menu item reached through the main menu's items of these texts.
        /// </summary>
        public static ToolStripMenuItem MenuItem(MenuStrip menu, params string[] path)
        {
            ToolStripItemCollection items = menu.Items;
            ToolStripMenuItem item = null;
            foreach (string text in path)
            {
                item = items.OfType<ToolStripMenuItem>().Single(i => i.Text == text);
                items = item.DropDownItems;
            }
            return item;
        }
    }
}
