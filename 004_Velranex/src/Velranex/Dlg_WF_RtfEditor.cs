/*
 * A modal form wraps a rich-text editor control with OK and Cancel buttons. The constructor builds
 * the controls, sets translated captions and hands both text forms and the manager to the editor.
 * Callers read the edited remark back through the two getters. Disposal releases the designer
 * container before the base form.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Runtime.ExceptionServices;

namespace Velranex
{
    public partial class Dlg_WF_RtfEditor : System.Windows.Forms.Form
    {
        private Dlg_WU_RtEditor wuRtEditor;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;
        private System.ComponentModel.Container components;

        public unsafe Dlg_WF_RtfEditor(H_String* sCommentMFC, string sComment, HN_Manager aManager)
        {
            // If any setup step throws, the finally disposes the half-built form instead of
            // leaving it alive.
            bool success = false;
            try
            {
                InitializeComponent();
                // Must follow InitializeComponent, since it writes to the buttons created there.
                translate();
                wuRtEditor.SetTexts(sCommentMFC, sComment);
                wuRtEditor.Manager = aManager;
                wuRtEditor.HideButtonEditor();
                success = true;
            }
            finally
            {
                if(!success)
                    base.Dispose(true);
            }
        }

        public string GetRemark()
        {
            return wuRtEditor.GetRemark();
        }
        public string GetRemarkWithoutRftFormat()
        {
            return wuRtEditor.GetRemarkWithoutRftFormat();
        }

        /// <summary>
        /// Hides the inherited parameterless Dispose and only releases the designer container; it
        /// is reached through the override below.
        /// </summary>
        private new void Dispose()
        {
            if (components != null)
            {
                components.Dispose();
            }
        }

        private void translate()
        {
            HN_Translation aTrans = new HN_Translation("WU_RTEDIT");
            this.Text = aTrans.TransStatic(0, "__Text Editor");
            this.btnOK.Text = aTrans.TransStatic(16, "__OK");
            this.btnCancel.Text = aTrans.TransStatic(17, "__Cancel");
            aTrans.Dispose();
        }

		#region Vom Windows Form-Designer generierter Code
		/// <summary>
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode kann nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            wuRtEditor = new Dlg_WU_RtEditor();
            btnCancel = new System.Windows.Forms.Button();
            btnOK = new System.Windows.Forms.Button();

            this.SuspendLayout();

            wuRtEditor.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Top;
            wuRtEditor.Location = new System.Drawing.Point(5, 0);
            wuRtEditor.Name = "wuRtEditor";
            wuRtEditor.Size = new System.Drawing.Size(788, 559);
            wuRtEditor.TabIndex = 0;

            btnCancel.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(713, 565);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 1;
            btnCancel.Text = "__Cancel";
            btnCancel.UseVisualStyleBackColor = true;

            btnOK.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(632, 565);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 2;
            btnOK.Text = "__OK";
            btnOK.UseVisualStyleBackColor = true;

            this.AcceptButton = btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = btnCancel;
            this.ClientSize = new System.Drawing.Size(800, 600);
            this.Controls.Add(btnOK);
            this.Controls.Add(btnCancel);
            this.Controls.Add(wuRtEditor);
            this.MinimumSize = new System.Drawing.Size(600, 200);
            this.MinimizeBox = false;
            this.Name = "Dlg_WF_RtfEditor";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "__Text Editor";
            this.ResumeLayout(false);
        }
        #endregion

        [HandleProcessCorruptedStateExceptions]
        protected override void Dispose(bool disposing)
        {
            // Only the explicit path releases the container, and the finally runs base disposal
            // even if that throws.
            if (disposing)
            {
                try
                {
                    // Resolves to the private parameterless method, so this does not re-enter
                    // Dispose(bool).
                    Dispose();
                }
                finally
                {
                    base.Dispose(disposing);
                }
                return;
            }
            base.Dispose(disposing);
        }
    }
}
