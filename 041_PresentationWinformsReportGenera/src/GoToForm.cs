/*
 * Dialog that asks for a page or section number and keeps it between 1 and a maximum set by the
 * caller. The caller sets MaxPages and MaxSections before showing it, then reads Number and
 * IsSection after it closes with OK. The list box picks the mode and changes the caption. Every
 * edit to the text box is rewritten in place to a value in range and stored as the result. The Go
 * button is enabled only while that text parses.
 */
using System;
using System.Windows.Forms;

namespace Presentation.Winforms.ReportGenerator
{
    // Presentation.Winforms.ListBox, of an enclosing namespace, would hide the Windows Forms list.
    using ListBox = System.Windows.Forms.ListBox;

	public class GoToForm : System.Windows.Forms.Form
	{
		/// <summary>
		/// The last number parsed from the text box, whether it is a page or a section; it starts
		/// at 1.
		/// </summary>
		public int Number
		{
			get { return m_iPageNumber;}
			private set { m_iPageNumber = value;}
		}
		public bool IsSection
		{
			get { return m_bSection;}
			private set { m_bSection = value;}
		}

		/// <summary>
		/// Upper bound for page numbers; clamping reads it on every edit, so set it before the user
		/// types. Defaults to 1.
		/// </summary>
		public int MaxPages
		{
			get { return m_iMaxPages;}
			set { m_iMaxPages = value;}
		}
		public int MaxSections
		{
			get { return m_iMaxSections;}
			set { m_iMaxSections = value;}
		}

		/// <summary>
		/// Constructor
		/// <param name="owner">Parent window</param>
		/// </summary>
		public GoToForm(MainForm owner)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			this.Icon = owner.Icon;
			this.RightToLeft = owner.RightToLeft;

			// Must be assigned before the list selection below, because selecting index 0 raises
			// SelectedIndexChanged, whose handler reads MainWindow.Loc.
			MainWindow = owner;

			m_iMaxPages = 1;
			m_iMaxSections = 1;
			m_iPageNumber = 1;

			_pageListBox.SelectedIndex = 0;

			Translate();
		}

		private MainForm MainWindow { get; set; }
		
		private int m_iPageNumber;
		private bool m_bSection;

		private int m_iMaxPages;
		private int m_iMaxSections;

		

		private void OnGoToFormLoad(object sender, System.EventArgs e)
		{
			_pageListBox.Select();
		}

		private void OnPageListBoxSelectedIndexChanged(object sender, System.EventArgs e)
		{
			switch(_pageListBox.SelectedIndex)
			{
				case 0:
					m_bSection = false;
					_whatLabel.Text = MainWindow.Loc.Translate(162, "__Page:");
					break;
				// Switching to sections reruns the text handler so the current number is clamped
				// to MaxSections, e.g. 12 with MaxSections 4 becomes 4.
				case 1:
					m_bSection = true;
					_whatLabel.Text = MainWindow.Loc.Translate(163, "__Section:");
					OnNumberTextBoxTextChanged(this, EventArgs.Empty);
					break;
			}
		}

		private void OnGoButtonClick(object sender, System.EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
		private bool OnlyNumericChars(string str)
		{
			foreach (char c in str)
			{
				if (!char.IsNumber(c))
					return false;
			}
			return true;
		}
		/// <summary>
		/// Returns empty for null or empty text so the box can be cleared; otherwise clamps into
		/// 1..max, e.g. with max 10, "25" gives "10" and "0" gives "1". Text that fails to parse or
		/// overflows Int32 falls back to "1".
		/// </summary>
		private string CheckValue(int max, string text)
		{
			if (text == null)
				return string.Empty;
			if (text == string.Empty)
				return string.Empty;

			int iNumber = 1;
			try
			{
				iNumber = Math.Max(1, Math.Min(max, Convert.ToInt32(text)));
			}
			catch
			{
			}
			return iNumber.ToString();
		}

		private void OnNumberTextBoxValidating(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = !OnlyNumericChars(_numberTextBox.Text);
		}

		private void OnNumberTextBoxTextChanged(object sender, System.EventArgs e)
		{
			// Detached while the text is rewritten, since assigning Text would raise this handler
			// again.
			_numberTextBox.TextChanged -= OnNumberTextBoxTextChanged;
			_numberTextBox.Text = (IsSection) ? CheckValue(m_iMaxSections, _numberTextBox.Text) : CheckValue(m_iMaxPages, _numberTextBox.Text);
			try
			{
				// An empty box throws FormatException here, which disables Go until a number is
				// entered.
				m_iPageNumber = Convert.ToInt32(_numberTextBox.Text);
				_goButton.Enabled = true;
			}
			catch (FormatException)
			{
				_goButton.Enabled = false;
			}
			_numberTextBox.TextChanged += OnNumberTextBoxTextChanged;
		}

		private void OnNumberTextBoxLeave(object sender, System.EventArgs e)
		{
			// Puts 1 into an empty box on focus loss, again without re-entering the change
			// handler.
			if (_numberTextBox.Text == string.Empty)
			{
				_numberTextBox.TextChanged -= OnNumberTextBoxTextChanged;
				_numberTextBox.Text = "1";
				m_iPageNumber = 1;
				_numberTextBox.TextChanged += OnNumberTextBoxTextChanged;
			}
		}

		private void Translate()
		{
			_goToWhatLabel.Text = MainWindow.Loc.Translate(164, _goToWhatLabel.Text);
			_goButton.Text = MainWindow.Loc.Translate(165, _goButton.Text);
			Text = MainWindow.Loc.Translate(166, Text);
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && _components != null )
				_components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GoToForm));
			_goToWhatLabel = new System.Windows.Forms.Label();
			_whatLabel = new System.Windows.Forms.Label();
			_pageListBox = new System.Windows.Forms.ListBox();
			_numberTextBox = new System.Windows.Forms.TextBox();
			_goButton = new System.Windows.Forms.Button();
			_buttonsPanel = new System.Windows.Forms.FlowLayoutPanel();
			_buttonsPanel.SuspendLayout();
			SuspendLayout();
			// 
			// _goToWhatLabel
			// 
			_goToWhatLabel.AutoSize = true;
			_goToWhatLabel.Location = new System.Drawing.Point(12, 9);
			_goToWhatLabel.Name = "_goToWhatLabel";
			_goToWhatLabel.Size = new System.Drawing.Size(62, 13);
			_goToWhatLabel.TabIndex = 0;
			_goToWhatLabel.Text = "Go to what:";
			// 
			// _whatLabel
			// 
			_whatLabel.AutoSize = true;
			_whatLabel.Location = new System.Drawing.Point(113, 9);
			_whatLabel.Name = "_whatLabel";
			_whatLabel.Size = new System.Drawing.Size(29, 13);
			_whatLabel.TabIndex = 1;
			_whatLabel.Text = "label";
			// 
			// _pageListBox
			// 
			_pageListBox.FormattingEnabled = true;
			_pageListBox.Items.AddRange(new object[] {
            "Page",
            "Section"});
			_pageListBox.Location = new System.Drawing.Point(15, 25);
			_pageListBox.Name = "_pageListBox";
			_pageListBox.Size = new System.Drawing.Size(82, 56);
			_pageListBox.TabIndex = 2;
			_pageListBox.SelectedIndexChanged += OnPageListBoxSelectedIndexChanged;
			// 
			// _numberTextBox
			// 
			_numberTextBox.Location = new System.Drawing.Point(116, 25);
			_numberTextBox.Name = "_numberTextBox";
			_numberTextBox.Size = new System.Drawing.Size(51, 20);
			_numberTextBox.TabIndex = 3;
			_numberTextBox.Text = "1";
			_numberTextBox.TextChanged += OnNumberTextBoxTextChanged;
			_numberTextBox.Leave += OnNumberTextBoxLeave;
			_numberTextBox.Validating += OnNumberTextBoxValidating;
			// 
			// _goButton
			// 
			_goButton.Location = new System.Drawing.Point(119, 8);
			_goButton.Name = "_goButton";
			_goButton.Size = new System.Drawing.Size(51, 23);
			_goButton.TabIndex = 4;
			_goButton.Text = "Go";
			_goButton.UseVisualStyleBackColor = true;
			_goButton.Click += OnGoButtonClick;
			// 
			// _buttonsPanel
			// 
			_buttonsPanel.BackColor = System.Drawing.SystemColors.Control;
			_buttonsPanel.Controls.Add(_goButton);
			_buttonsPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			_buttonsPanel.FlowDirection = System.Windows.Forms.FlowDirection.RightToLeft;
			_buttonsPanel.Location = new System.Drawing.Point(0, 91);
			_buttonsPanel.Name = "_buttonsPanel";
			_buttonsPanel.Padding = new System.Windows.Forms.Padding(0, 5, 10, 0);
			_buttonsPanel.Size = new System.Drawing.Size(183, 42);
			_buttonsPanel.TabIndex = 5;
			// 
			// GoToForm
			// 
			AcceptButton = _goButton;
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			BackColor = System.Drawing.SystemColors.Window;
			ClientSize = new System.Drawing.Size(183, 133);
			Controls.Add(_buttonsPanel);
			Controls.Add(_numberTextBox);
			Controls.Add(_pageListBox);
			Controls.Add(_whatLabel);
			Controls.Add(_goToWhatLabel);
			Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			Name = "GoToForm";
			RightToLeftLayout = true;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Go to…";
			Load += OnGoToFormLoad;
			_buttonsPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		
		private System.ComponentModel.Container _components = null;
		private Label _goToWhatLabel;
		private Label _whatLabel;
		private ListBox _pageListBox;
		private TextBox _numberTextBox;
		private Button _goButton;
		private FlowLayoutPanel _buttonsPanel;
		#endregion
	}
}
