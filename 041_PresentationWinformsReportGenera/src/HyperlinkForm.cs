/*
 * Modal dialog that creates or edits a hyperlink in a TextControl document. The static ShowDialog
 * builds the form, copies the owner's icon and layout direction, and sets MainWindow before
 * translating and showing it, so the handlers can use MainWindow.Loc. On load, an existing link is
 * read back into the two text boxes. On OK, the target is checked and either added as a new link
 * or written into the existing one, and the link is tagged so the next load can rebuild the
 * target.
 */
using TXTextControl;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Presentation.Winforms.ReportGenerator
{
	public class HyperlinkForm : System.Windows.Forms.Form
	{
		private TextControl _textControl { get; set; }
		private MainForm MainWindow { get; set; }
		/// <summary>
		/// Translate runs after the initializer because it reads MainWindow, which the constructor
		/// alone leaves unset.
		/// </summary>
		public static DialogResult ShowDialog(TextControl textControl, MainForm owner)
		{
			var dlg = new HyperlinkForm(textControl)
			{
				RightToLeft = owner.RightToLeft,
				Icon = owner.Icon,
				MainWindow = owner
			};
			dlg.Translate();
			return dlg.ShowDialog();
		}
		
		private HyperlinkForm(TextControl textControl)
		{
			_textControl = textControl;
			InitializeComponent();
		}
		protected override void Dispose(bool disposing )
		{
			if (disposing && _components != null)
				_components.Dispose();
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HyperlinkForm));
			_chooseFileButton = new System.Windows.Forms.Button();
			_linkTargetTextBox = new System.Windows.Forms.TextBox();
			_linksTargetLabel = new System.Windows.Forms.Label();
			_linkedTextTextBox = new System.Windows.Forms.TextBox();
			_linkTextLabel = new System.Windows.Forms.Label();
			_cancelButton = new System.Windows.Forms.Button();
			_okButton = new System.Windows.Forms.Button();
			_buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
			_buttonsPanel.SuspendLayout();
			SuspendLayout();
			// 
			// _chooseFileButton
			// 
			_chooseFileButton.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			_chooseFileButton.Location = new System.Drawing.Point(498, 66);
			_chooseFileButton.Name = "_chooseFileButton";
			_chooseFileButton.Size = new System.Drawing.Size(24, 24);
			_chooseFileButton.TabIndex = 3;
			_chooseFileButton.Text = "...";
			_chooseFileButton.Click += OnChooseFileButtonClick;
			// 
			// _linkTargetTextBox
			// 
			_linkTargetTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_linkTargetTextBox.Location = new System.Drawing.Point(12, 69);
			_linkTargetTextBox.Name = "_linkTargetTextBox";
			_linkTargetTextBox.Size = new System.Drawing.Size(480, 20);
			_linkTargetTextBox.TabIndex = 2;
			_linkTargetTextBox.TextChanged += OnRequiredFieldsTextChanged;
			// 
			// _linksTargetLabel
			// 
			_linksTargetLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_linksTargetLabel.Location = new System.Drawing.Point(12, 50);
			_linksTargetLabel.Name = "_linksTargetLabel";
			_linksTargetLabel.Size = new System.Drawing.Size(510, 16);
			_linksTargetLabel.TabIndex = 7;
			_linksTargetLabel.Text = "__Link to page location or local file:";
			// 
			// _linkedTextTextBox
			// 
			_linkedTextTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_linkedTextTextBox.Location = new System.Drawing.Point(12, 27);
			_linkedTextTextBox.Name = "_linkedTextTextBox";
			_linkedTextTextBox.Size = new System.Drawing.Size(510, 20);
			_linkedTextTextBox.TabIndex = 1;
			_linkedTextTextBox.TextChanged += OnRequiredFieldsTextChanged;
			// 
			// _linkTextLabel
			// 
			_linkTextLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			_linkTextLabel.Location = new System.Drawing.Point(12, 8);
			_linkTextLabel.Name = "_linkTextLabel";
			_linkTextLabel.Size = new System.Drawing.Size(510, 16);
			_linkTextLabel.TabIndex = 99;
			_linkTextLabel.Text = "__Linked text:";
			// 
			// _cancelButton
			// 
			_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			_cancelButton.Location = new System.Drawing.Point(441, 8);
			_cancelButton.Name = "_cancelButton";
			_cancelButton.Size = new System.Drawing.Size(80, 24);
			_cancelButton.TabIndex = 0;
			_cancelButton.TabStop = false;
			_cancelButton.Text = "__Cancel";
			// 
			// _okButton
			// 
			_okButton.Location = new System.Drawing.Point(355, 8);
			_okButton.Name = "_okButton";
			_okButton.Size = new System.Drawing.Size(80, 24);
			_okButton.TabIndex = 5;
			_okButton.Text = "__Ok";
			_okButton.Click += OnOkButtonClick;
			// 
			// _buttonsPanel
			// 
			_buttonsPanel.BackColor = System.Drawing.SystemColors.Control;
			_buttonsPanel.Controls.Add(_cancelButton);
			_buttonsPanel.Controls.Add(_okButton);
			_buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			_buttonsPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			_buttonsPanel.Location = new System.Drawing.Point(0, 99);
			_buttonsPanel.Name = "_buttonsPanel";
			_buttonsPanel.Padding = new System.Windows.Forms.Padding(0, 5, 10, 0);
			_buttonsPanel.Size = new System.Drawing.Size(534, 42);
			_buttonsPanel.TabIndex = 100;
			// 
			// HyperlinkForm
			// 
			AcceptButton = _okButton;
			AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			BackColor = System.Drawing.SystemColors.Window;
			CancelButton = _cancelButton;
			ClientSize = new System.Drawing.Size(534, 141);
			Controls.Add(_buttonsPanel);
			Controls.Add(_linkedTextTextBox);
			Controls.Add(_chooseFileButton);
			Controls.Add(_linkTextLabel);
			Controls.Add(_linkTargetTextBox);
			Controls.Add(_linksTargetLabel);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			MaximizeBox = false;
			MinimizeBox = false;
			MinimumSize = new System.Drawing.Size(550, 180);
			Name = "HyperlinkForm";
			RightToLeftLayout = true;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Hyperlinks";
			Load += OnHyperlinkFormLoad;
			_buttonsPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		
		private void OnOkButtonClick(object sender, EventArgs e)
		{
			// Parsing as relative or absolute lets a relative path be turned away with a message
			// instead of an exception.
			Uri uri = new Uri(_linkTargetTextBox.Text, UriKind.RelativeOrAbsolute);
			if (!uri.IsAbsoluteUri)
			{
				MessageBox.Show(MainWindow.Loc.Translate(409, "__Only absolute file paths and links are supported"));
				return;
			}
			HypertextLink link = null;
			try
			{
				// A null result means there is no link to edit, so one is added below; an
				// exception stops with its message.
				link = _textControl.HypertextLinks.GetItem();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, ProductName, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				return;
			}
			string strFilePath = uri.OriginalString;
			// A file under the working folder is stored without that prefix, e.g. with working
			// folder C:\Reports, the file C:\Reports\a\b.txt gives the target \a\b.txt and the
			// name suffix 0.
			bool bLocalFile = uri.IsFile && strFilePath.StartsWith(Environment.CurrentDirectory, StringComparison.OrdinalIgnoreCase);
			if (bLocalFile)
				strFilePath = strFilePath.Substring(Environment.CurrentDirectory.Length);

			if (link == null)
			{
				link = new HypertextLink(_linkedTextTextBox.Text, strFilePath);
				_textControl.HypertextLinks.Add(link);
			}
			else
			{
				link.Text = _linkedTextTextBox.Text;
				link.Target = strFilePath;
			}
			// The suffix after '%' records whether the target is a file stored relative to the
			// working folder, and the load handler reads it back to rebuild the full path.
			if (bLocalFile)
				link.Name = string.Format("{0}{1}0", "Hyperlink", "%");
			else
				link.Name = string.Format("{0}{1}1", "Hyperlink", "%");
			DialogResult = DialogResult.OK;
			Close();
		}

		private void OnChooseFileButtonClick(object sender, EventArgs e)
		{
			var openFileDialog = new OpenFileDialog
			{
				CheckPathExists = true,
				RestoreDirectory = true
			};
			if (openFileDialog.ShowDialog() == DialogResult.OK)
			{
				// Only paths containing the working folder are accepted, so OK can store them
				// relative to it.
				if (!openFileDialog.FileName.Contains(Environment.CurrentDirectory))
				{
					MessageBox.Show(
						string.Format(
							MainWindow.Loc.Localization.Translate(410, "File must be located in current folder or its subfolders: {0}",
							Environment.CurrentDirectory)));
					return;
				}
				_linkTargetTextBox.Text = openFileDialog.FileName;
			}
		}

		private void OnRequiredFieldsTextChanged(object sender, EventArgs e)
		{
			_okButton.Enabled =	(_linkedTextTextBox.Text != string.Empty) && (_linkTargetTextBox.Text != string.Empty);
		}

		private void OnHyperlinkFormLoad(object sender, EventArgs e)
		{
			HypertextLink link = null;
			try
			{
				link = _textControl.HypertextLinks.GetItem();
			}
			catch
			{
				
			}
			if (link != null)
			{
				// A name that '%' does not split into exactly two parts cannot be decoded, so the
				// boxes are left as they are.
				string[] strSplit = link.Name.Split('%');
				if (strSplit.Length != 2)
				{
					MessageBox.Show(MainWindow.Loc.Translate(411, "__Link is broken and must re-created"));
				}
				else
				{
					bool bLocalFile = strSplit[1] == "0";
					_linkedTextTextBox.Text = link.Text;
					// Rebuilds a relative target by putting the current working folder in front,
					// so it matches the saved path only if the working folder is the same as when
					// the link was stored.
					_linkTargetTextBox.Text = (bLocalFile) ? Environment.CurrentDirectory + link.Target : link.Target;
				}
			}
			// Needed when no link is loaded: the boxes then never change, and OK would otherwise
			// stay enabled with empty fields.
			_okButton.Enabled = (_linkedTextTextBox.Text != string.Empty) && (_linkTargetTextBox.Text != string.Empty);
		}
		private void Translate()
		{
			_linkTextLabel.Text = MainWindow.Loc.Translate(175, _linkTextLabel.Text);
			_linksTargetLabel.Text = MainWindow.Loc.Translate(174, _linksTargetLabel.Text);
			_cancelButton.Text = MainWindow.Loc.Translate(112, _cancelButton.Text);
			_okButton.Text = MainWindow.Loc.Translate(111, _okButton.Text);
			Text = MainWindow.Loc.Translate(178, Text);
		}
		
		internal Label _linkTextLabel;
		internal TextBox _linkTargetTextBox;
		internal Button _chooseFileButton;
		internal Label _linksTargetLabel;
		internal TextBox _linkedTextTextBox;
		internal Button _cancelButton;
		internal Button _okButton;
		private FlowLayoutPanel _buttonsPanel;
		private System.ComponentModel.Container _components;
	}
}
