/*
 * A list item derived from ImageListItem that adds a label docked to the bottom, under the
 * picture, showing the element's DisplayName. Clicks on the label raise the item's own OnClicked,
 * and the background overrides recolour the label along with the base. The text row count decides
 * whether the label keeps its designer height or shrinks to one row, with the picture growing.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Welnevan.UIControls
{
	public class ImageListItemWithText : ImageListItem
	{

        /// <summary>
        /// This is the height in pixels of one text row. The designer label is 28 pixels high.
        /// </summary>
        private const int SingleRowHeight = 13;
        
        private int _textRowCount;
	    /// <summary>
	    /// Only a count of exactly 2 counts as double row. Any other value, including 0, 1 or 3,
	    /// takes the single-row path.
	    /// </summary>
	    private bool IsDoubleRow => (_textRowCount == 2);

	    /// <summary>
	    /// Returns true for any dock style other than None. Setting the current value does nothing.
	    /// Turning the fill off re-anchors the picture top, left and right but not bottom, unlike
	    /// the designer anchor.
	    /// </summary>
	    public bool ImageFill
		{
			get { return (pictureBox.Dock != DockStyle.None); }
			set
			{
				if (ImageFill == value)
				{return;}

			    pictureBox.Dock = value
			        ? DockStyle.Fill
			        : DockStyle.None;

			    if (value == false)
				{
					pictureBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
				}
			}
		}

		/// <summary>
		/// With this constructor _textRowCount stays 0, and the row resize is never applied.
		/// </summary>
		public ImageListItemWithText()
		{
			InitializeComponent();
			AttachEventHandlers();
		}

		/// <summary>
		/// Row count is assigned before the resize call because that call reads IsDoubleRow.
		/// </summary>
		public ImageListItemWithText(ILibraryElement element, string imagePath, int padding, int textRowCount)
			: base(element, imagePath, DockStyle.Fill)
		{
			InitializeComponent();
			this.Padding = new Padding(padding);
			AttachEventHandlers();
			lblText.Text = element.DisplayName;
			this._textRowCount = textRowCount;
            ResizeControlsAccordingToTextRowCount();
		}

	    /// <summary>
	    /// For a single row, the picture grows 103 → 116 and the label shrinks 28 → 13.
	    /// </summary>
	    private void ResizeControlsAccordingToTextRowCount()
	    {
	        if (this.IsDoubleRow)
	        {
	            return;
	        }

	        pictureBox.Height += SingleRowHeight;
	        lblText.Height = SingleRowHeight;
	    }

        /// <summary>
        /// A child label consumes its own clicks, so without this the label area would not select
        /// the item.
        /// </summary>
        protected void AttachEventHandlers()
		{
			this.lblText.Click += (s, e) => this.OnClicked();
		}

		/// <summary>
		/// The label has its own BackColor, so it must be recoloured after the base.
		/// </summary>
		protected override void SetSelectionBackground()
		{
			base.SetSelectionBackground();
			this.lblText.BackColor = SelectionColor;
		}

		protected override void SetNormalBackground()
		{
			base.SetNormalBackground();
			lblText.BackColor = NormalColor;
		}

        #region Component Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		private System.Windows.Forms.Label lblText;
		private System.ComponentModel.IContainer components = null;
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.lblText = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox
			// 
			this.pictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.pictureBox.Dock = System.Windows.Forms.DockStyle.None;
            this.pictureBox.Location = new System.Drawing.Point(5, 5);
			this.pictureBox.Size = new System.Drawing.Size(140, 103);
			// 
			// lblText
			// 
			this.lblText.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.lblText.Location = new System.Drawing.Point(5, 117);
			this.lblText.Margin = new System.Windows.Forms.Padding(3);
			this.lblText.Name = "lblText";
			this.lblText.Size = new System.Drawing.Size(140, 28);
			this.lblText.TabIndex = 3;
			this.lblText.Text = "Labyrinth rod/link-brick pattern";
			this.lblText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ImageListItemWithText
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.Controls.Add(this.lblText);
			this.Name = "ImageListItemWithText";
			this.Controls.SetChildIndex(this.lblText, 0);
			this.Controls.SetChildIndex(this.pictureBox, 0);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#endregion
	}
}
