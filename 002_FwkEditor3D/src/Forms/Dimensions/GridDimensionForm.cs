/*
 * Runs a borderless popup for editing one dimension's length and choosing which side moves:
 * horizontal dimensions show left, right and both buttons, and other directions show up, down and
 * both. Every edit of the text box runs UpdateLabels, which parses the number, swaps arrow images
 * when the length shrinks, enables the buttons whose range admits the value, stores Value and
 * raises PreviewRequested with the change from the current length. Clicking a button, or pressing
 * an arrow key, Space or Enter, records Orientation and sets DialogResult to OK. Dim must be
 * assigned before the form loads, because Load and every preview read its Start and End.
 */
#region
using System;
using System.Linq;
using System.Windows.Forms;
using Kernel.dotnet.SceneGraph;
using Framework3D;
using FwkEditor3D.Tools;
#endregion

namespace FwkEditor3D.Forms.Dimensions {
	public partial class GridDimensionForm : AbstractDimensionForm {

		#region Event
		/// <summary>
		/// Receives the dimension, the signed change in length (new value minus current length) and
		/// the orientation to preview. A handler should be attached before the form loads, because
		/// Load's text assignment can already raise a preview.
		/// </summary>
		public Action<Dimension, double, EOrientation> PreviewRequested;
		#endregion // Event

		#region Fields
		private Dimension dim;
		public Dimension Dim {
			get {
				return this.dim;
			}
			set {
				this.dim = value;
			}
		}
		/// <summary>
		/// Current length rounded to two decimals and set on Load. UpdateLabels compares typed
		/// values against it to choose outward or inward arrow images.
		/// </summary>
		private double dimSize;
		private Direction _direction;
		#endregion // Fields

		#region Properties

		public double MaxValueRight { get; set; }
		public double MinValueRight { get; set; }
		public double MaxValueLeft { get; set; }
		public double MinValueLeft { get; set; }
		public double MaxValueBoth { get; set; }
		public double MinValueBoth { get; set; }
		public double MinThreshold { get; set; }

		public EOrientation Orientation { get; private set; }


		/// <summary>
		/// For non-horizontal dimensions the positive side is btn_up, and the negative side is
		/// btn_down. UpdateLabels likewise drives btn_up with the right range and btn_down with the
		/// left range.
		/// </summary>
		public RadioButton RightBtn {
			get {
				return _direction != Direction.HORIZONTAL ? btn_up : btn_right;
			}
		}

		public RadioButton LeftBtn {
			get {
				return _direction != Direction.HORIZONTAL ? btn_down : btn_left;
			}
		}

		public RadioButton BothBtn {
			get {
				return btn_both;
			}
		}
		#endregion // Properties

		public void setDimensionButtonEnabled(bool enable) {
			tb_dimension.Enabled = enable;
		}

		#region Ctor
		public GridDimensionForm(Direction dir, System.Drawing.Rectangle parentRect) : base(parentRect) {
			// temp fix to prevent unrealistic dimensions
			this.MinThreshold = 0.4;
			this.InitializeComponent();
			this.SuspendLayout();

			this._direction = dir;

			// The first visible button of the directional pair starts checked, so Enter commits it
			// if the user types nothing else.
			if (dir == Direction.HORIZONTAL) {
				this.btn_down.Visible = false;
				this.btn_up.Visible = false;
				this.btn_left.Visible = true;
				this.btn_right.Visible = true;
				this.btn_both.Visible = true;
				this.btn_both.Image = Properties.Resources.h_outside;
				this.btn_left.Checked = true;
			}
			else {
				this.btn_down.Visible = true;
				this.btn_up.Visible = true;
				this.btn_left.Visible = false;
				this.btn_right.Visible = false;
				this.btn_both.Visible = true;
				this.btn_both.Image = Properties.Resources.v_outside;
				this.btn_up.Checked = true;
			}

			// freely usable
			this.MinValueRight = this.MinThreshold;
			// Only the MinThreshold floor applies until a caller narrows these bounds. The floor
			// is copied here, which is why MinThreshold is assigned first in the constructor.
			this.MaxValueRight = Single.MaxValue;
			this.MinValueLeft = this.MinThreshold;
			this.MaxValueLeft = Single.MaxValue;
			this.MinValueBoth = this.MinThreshold;
			this.MaxValueBoth = Single.MaxValue;

			this.ResumeLayout();
		}
		#endregion // Ctor

		#region Test stuff
		private void ConstraintBlockDimensionForm_Load(object sender, EventArgs e) {
			// dimSize must be set before Text is assigned, because that assignment raises
			// TextChanged and runs UpdateLabels against dimSize. For example, a length of 100.004
			// shows 100 and may preview a change of -0.004.
			this.dimSize = Math.Round((this.Dim.Start - this.Dim.End).Length, 2);
			string data = this.dimSize.ToString();
			this.tb_dimension.Text = data;
			this.tb_dimension.Select(0, data.Length);
			this.labelUnit.Text = "mm";
		}

		protected override void UpdateLabels() {
			try {
				// Single.Parse follows the current culture and throws on empty or non-numeric
				// text, which leads to the catch block.
				float value = Single.Parse(this.tb_dimension.Text);
				// Example: with a current length of 100, typing 80 swaps the arrow images and
				// shows the inside image on the both button. Typing 120 keeps the outward images.
				if (value >= dimSize) {
					if (btn_right.Visible || btn_left.Visible) {
						btn_right.Image = Properties.Resources.right;
						btn_left.Image = Properties.Resources.left;
					}
					else {
						btn_up.Image = Properties.Resources.up;
						btn_down.Image = Properties.Resources.down;
					}
					if (_direction == Direction.HORIZONTAL) {
						btn_both.Image = Properties.Resources.h_outside;
					}
					else {
						btn_both.Image = Properties.Resources.v_outside;
					}
				}
				else {
					if (btn_right.Visible || btn_left.Visible) {
						btn_right.Image = Properties.Resources.left;
						btn_left.Image = Properties.Resources.right;
					}
					else {
						btn_up.Image = Properties.Resources.down;
						btn_down.Image = Properties.Resources.up;
					}

					if (_direction == Direction.HORIZONTAL) {
						btn_both.Image = Properties.Resources.h_inside;
					}
					else {
						btn_both.Image = Properties.Resources.v_inside;
					}
				}
				// A hidden button's Enabled and Checked follow Visible, so they stay false.
				// Example: with the default floor of 0.4, typing 0.3 disables every button, so
				// Value is not updated and no preview is raised.
				if (value > MinValueLeft && value < MaxValueLeft) {
					btn_left.Enabled = btn_left.Visible;
					btn_left.Checked = btn_left.Visible;
					btn_down.Enabled = btn_down.Visible;
					btn_down.Checked = btn_down.Visible;
				}
				else {
					btn_left.Enabled = false;
					btn_left.Checked = false;
					btn_down.Enabled = false;
					btn_down.Checked = false;
				}

				if (value > MinValueRight && value < MaxValueRight) {
					btn_right.Enabled = btn_right.Visible;
					btn_right.Checked = btn_right.Visible; ;
					btn_up.Enabled = btn_up.Visible;
					btn_up.Checked = btn_up.Visible;
				}
				else {
					btn_right.Enabled = false;
					btn_right.Checked = false;
					btn_up.Enabled = false;
					btn_up.Checked = false;
				}

				// both can have a value greater than the sum of min left + min right
				btn_both.Enabled = (value < MaxValueBoth) && (value > MinValueBoth) && btn_both.Visible;
				// Both is checked only when it is the sole enabled choice, and right takes
				// precedence over left below. As a result, each edit raises at most one preview.
				btn_both.Checked = btn_both.Enabled && !btn_left.Enabled && !btn_right.Enabled && !btn_down.Enabled && !btn_up.Enabled;

				if (btn_both.Enabled || btn_left.Enabled || btn_right.Enabled || btn_down.Enabled || btn_up.Enabled) {
					// The change is measured from the unrounded length, so typing 120 against a
					// length of 100 sends +20 with the checked orientation.
					this.Value = value;
					if (btn_right.Checked) {
						PreviewRequested(this.Dim, Value - (this.Dim.Start - this.Dim.End).Length, EOrientation.RIGHT);
					}
					else if (btn_left.Checked) {
						PreviewRequested(this.Dim, Value - (this.Dim.Start - this.Dim.End).Length, EOrientation.LEFT);
					}
					if (btn_up.Checked) {
						PreviewRequested(this.Dim, Value - (this.Dim.Start - this.Dim.End).Length, EOrientation.UP);
					}
					else if (btn_down.Checked) {
						PreviewRequested(this.Dim, Value - (this.Dim.Start - this.Dim.End).Length, EOrientation.DOWN);
					}
					else if (btn_both.Checked) {
						PreviewRequested(this.Dim, Value - (this.Dim.Start - this.Dim.End).Length, EOrientation.BOTH);
					}
				}
			} catch (Exception) {
				// After a parse failure, Value falls back to the current length and all buttons
				// are re-enabled; hidden buttons stay hidden.
				Value = (this.Dim.Start - this.Dim.End).Length;
				EnableAllButtons();
			}
		}
		private void EnableAllButtons(bool enabled = true) {
			btn_down.Enabled = enabled;
			btn_up.Enabled = enabled;
			btn_left.Enabled = enabled;
			btn_right.Enabled = enabled;
			btn_both.Enabled = enabled;
		}
		#endregion // Test stuff

		#region Events
		private void tb_dimension_TextChanged(object sender, System.EventArgs e) {
			UpdateLabels();
		}

		/// <summary>
		/// Arrow keys and Space commit only when their button is enabled and visible. Enter commits
		/// the Tag of the checked radio button. Returning true marks the key as handled by the
		/// form.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			bool validate = false;
			switch (keyData) {
				case Keys.Up:
					// up
					if (btn_up.Enabled && btn_up.Visible) {
						validate = ValidateButton(EOrientation.UP);
						keyEnter = true;
					}
					break;
				case Keys.Left:
					// left
					if (btn_left.Enabled && btn_left.Visible) {
						validate = ValidateButton(EOrientation.LEFT);
						keyEnter = true;
					}
					break;
				case Keys.Down:
					// down
					if (btn_down.Enabled && btn_down.Visible) {
						validate = ValidateButton(EOrientation.DOWN);
						keyEnter = true;
					}
					break;
				case Keys.Right:
					// right
					if (btn_right.Enabled && btn_right.Visible) {
						validate = ValidateButton(EOrientation.RIGHT);
						keyEnter = true;
					}
					break;
				case Keys.Space:
					if (btn_both.Enabled && btn_both.Visible) {
						validate = ValidateButton(EOrientation.BOTH);
						keyEnter = true;
					}
					break;
				case Keys.Enter:
					RadioButton btn = flowLayoutPanel1.Controls.OfType<RadioButton>().FirstOrDefault(r => r.Checked);
					if (btn != null) {
						validate = ValidateButton((EOrientation)btn.Tag);
						keyEnter = true;
					}
					break;
				case Keys.PageUp:
					break;
				case Keys.PageDown:
					break;
				case Keys.End:
					break;
				case Keys.Home:
					break;
			}
			bool result = base.ProcessCmdKey(ref msg, keyData);
			return validate || result;
		}

		private bool ValidateButton(EOrientation direction) {
			// Orientation is set before DialogResult, so it is already in place when setting
			// DialogResult closes a modal form.
			this.Orientation = direction;
			this.DialogResult = DialogResult.OK;
			return true; // closes this form
		}

		private void btn_Click(object sender, EventArgs e) {
			// A single click commits the orientation immediately, with no separate confirm step.
			ValidateButton((EOrientation)((sender as RadioButton).Tag));
		}

		private void btn_MouseEnter(object sender, EventArgs e) {
			EOrientation orientation = (EOrientation)((sender as RadioButton).Tag);
			// The preview uses the last stored Value. After a failed parse that equals the current
			// length, so hovering previews a zero change.
			PreviewRequested(this.Dim, Value - (this.Dim.Start - this.Dim.End).Length, orientation);
			keyEnter = true;
		}

		private void btn_MouseLeave(object sender, EventArgs e) {
			keyEnter = false;
		}
		#endregion // Events
	}
}
