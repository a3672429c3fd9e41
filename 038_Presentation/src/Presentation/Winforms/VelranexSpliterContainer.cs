/*
 * Wraps a SplitContainer whose left panel can collapse to its minimum width, leaving a ">>" expand
 * button filling it, with a "<" collapse button while open. Dragging the splitter to within
 * Panel1MinSize plus AutoSplitterMargin of the left edge switches to the collapsed state and snaps
 * there on release. _internalSplitterOriginDistance keeps the width that expanding restores.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;


namespace Presentation.Winforms
{
	/// <summary>
	/// Lets the designer edit the inner split container and its panels, through
	/// VelranexSpliterContainerDesigner.
	/// </summary>
	[Designer(typeof(VelranexSpliterContainerDesigner))]
	public class VelranexSpliterContainer : UserControl
	{	
		/// <summary>
		/// Splitter distance to restore on expand, taken before a collapse or a drag.
		/// </summary>
		int _internalSplitterOriginDistance;
		/// <summary>
		/// Extra pixels past Panel1MinSize inside which a drag collapses; starts at 20, giving a
		/// threshold of 70 with the minimum of 50.
		/// </summary>
		int _internalAutomaticSplitterSize;

		public VelranexSpliterContainer()
		{
			
			InitializeComponent();
			_expandBtn.Visible = false;
			// The expand button matches the collapsed panel's width so it fills it.
			_expandBtn.Width = _splitContainer.Panel1MinSize;
			_internalSplitterOriginDistance = SplitContainer.SplitterDistance;
			SplitContainer.Panel1.Controls.SetChildIndex(_expandBtn, 0);
			SplitContainer.Panel1.Controls.SetChildIndex(_collapseBtn, 0);
			_internalAutomaticSplitterSize = 20;
		}

		private void _splitContainer1_SplitterMoving(object sender, SplitterCancelEventArgs e)
		{
			// With threshold 70, a cursor at 60 left of a split at 65 pulls the splitter to 60 at
			// once.
			if (e.MouseCursorX <= SplitContainer.Panel1MinSize + _internalAutomaticSplitterSize)
			{
				_expandBtn.Visible = true;
				_collapseBtn.Visible = false;
				if (e.MouseCursorX < e.SplitX)
				{
					this.SuspendLayout();
					SplitContainer.SplitterDistance = e.MouseCursorX ;
					this.ResumeLayout();
				}
			}
		}

		private void _splitContainer_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Only a release past the threshold counts as expanded and becomes the new restore
			// width; one at or inside it snaps to the minimum.
			if (e.SplitX > SplitContainer.Panel1MinSize + _internalAutomaticSplitterSize)
			{
				_expandBtn.Visible = false;
				_collapseBtn.Visible = true;
				_internalSplitterOriginDistance = SplitContainer.SplitterDistance;
			}
			else if( e.X <= SplitContainer.Panel1MinSize + _internalAutomaticSplitterSize)
			{
				SplitContainer.SplitterDistance = SplitContainer.Panel1MinSize;
			}
		}

		//***********
		//Properties
		//***********

		/// <summary>
		/// Return SplitContainerPanel1 (left panel) for customization
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SplitterPanel Panel1 { get { return SplitContainer.Panel1; } }

		/// <summary>
		/// Return SplitContainerPanel2 (right panel) for customization
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public SplitterPanel Panel2 { get { return SplitContainer.Panel2; } }

		public System.Windows.Forms.SplitContainer SplitContainer
		{
			get
			{
				return _splitContainer;
			}
		}

		public int Panel1MinSize
		{ 
			get
			{
				return _splitContainer.Panel1MinSize;
			}
			set
			{
				// Values of 25 or less are ignored; the expand button width follows the minimum.
				if(value > 25)
				{
                    _expandBtn.Width = value;
                    _splitContainer.Panel1MinSize = value;
				}
			}
		}

		[Localizable(true)]
		[DefaultValue(15)]
        [Browsable(true)]
		public int AutoSplitterMargin
		{
			get
			{
				return _internalAutomaticSplitterSize;
			}
			set
			{
				// Zero and negative margins are ignored.
				if (value > 0)
				{
					_internalAutomaticSplitterSize = value;
				}
			}
		}


		//**************
		//Events handler
		//**************

		void collapseBtn_Click(object sender, EventArgs e)
		{
			_expandBtn.Visible = true;
			_collapseBtn.Visible = false;
			// Stores the open width before collapsing so expandBtn_Click can restore it.
			_internalSplitterOriginDistance = SplitContainer.SplitterDistance;
			SplitContainer.SplitterDistance = SplitContainer.Panel1MinSize;
		}

		void expandBtn_Click(object sender, EventArgs e)
		{
			_expandBtn.Visible = false;
			_collapseBtn.Visible = true;
			SplitContainer.SplitterDistance = _internalSplitterOriginDistance;
		}

        private void _splitContainer_MouseDown(object sender, MouseEventArgs e)
        {
			if (!SplitContainer.IsSplitterFixed)
			{
				// A single left press on the splitter bar records the width before a drag, so
				// expanding after a drag-collapse returns to it.
				if (SplitContainer.SplitterRectangle.Contains(e.Location) &&
					e.Button == MouseButtons.Left && e.Clicks == 1)
				{
                    _internalSplitterOriginDistance = SplitContainer.SplitterDistance;
				}
			}
        }

		#region Code généré par le Concepteur Windows Form

		/// <summary>
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.SplitContainer _splitContainer;
		private System.Windows.Forms.Button _collapseBtn;
		private System.Windows.Forms.Button _expandBtn;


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

		private void InitializeComponent()
		{
            this._splitContainer = new System.Windows.Forms.SplitContainer();
            this._expandBtn = new System.Windows.Forms.Button();
            this._collapseBtn = new System.Windows.Forms.Button();

            ((System.ComponentModel.ISupportInitialize) (this._splitContainer)).BeginInit();
            this._splitContainer.Panel1.SuspendLayout();
            this._splitContainer.SuspendLayout();
            this.SuspendLayout();
			this._splitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
			this._splitContainer.Location = new System.Drawing.Point(0, 0);
            this._splitContainer.Name = "_splitContainer";

			this._splitContainer.Panel1.Controls.Add(this._expandBtn);
            this._splitContainer.Panel1.Controls.Add(this._collapseBtn);
			this._splitContainer.Panel1MinSize = 50;
			this._splitContainer.Size = new System.Drawing.Size(409, 276);
			
            
            this._splitContainer.SplitterDistance = 147;
            this._splitContainer.TabIndex = 0;
            this._splitContainer.SplitterMoving += new System.Windows.Forms.SplitterCancelEventHandler(this._splitContainer1_SplitterMoving);
            this._splitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this._splitContainer_SplitterMoved);
            this._splitContainer.MouseDown += new System.Windows.Forms.MouseEventHandler(this._splitContainer_MouseDown);

			
            this._expandBtn.Dock = System.Windows.Forms.DockStyle.Left;
            this._expandBtn.FlatAppearance.BorderSize = 0;
            this._expandBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._expandBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
			this._expandBtn.Location = new System.Drawing.Point(0, 0);
            this._expandBtn.Name = "_expandBtn";
            this._expandBtn.Size = new System.Drawing.Size(33, 276);
            this._expandBtn.TabIndex = 2;
            this._expandBtn.Text = ">>";
            this._expandBtn.UseVisualStyleBackColor = true;
            this._expandBtn.Click += new System.EventHandler(this.expandBtn_Click);
			
            this._collapseBtn.Anchor = ((AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this._collapseBtn.FlatAppearance.BorderSize = 0;
            this._collapseBtn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._collapseBtn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte) (0)));
            this._collapseBtn.Location = new System.Drawing.Point(121, 1);
            this._collapseBtn.Name = "_collapseBtn";
            this._collapseBtn.Size = new System.Drawing.Size(25, 23);
            this._collapseBtn.TabIndex = 0;
            this._collapseBtn.Text = "<";
            this._collapseBtn.UseVisualStyleBackColor = true;
            this._collapseBtn.Click += new System.EventHandler(this.collapseBtn_Click);
			
            
            this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._splitContainer);
            this.Name = "VelranexSpliterContainer";
            this.Size = new System.Drawing.Size(409, 276);

            this._splitContainer.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) (this._splitContainer)).EndInit();
            this._splitContainer.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion
	}
}
