using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.ExceptionServices;
using System.Security.Permissions;
using System.ComponentModel;
using System.Windows.Forms;

public class Dlg_WU_DualColorCtrl : UserControl
{
	#region Fields
	private PictureBox pictureBoxColor1;
	private PictureBox pictureBoxColor2;
	private Container components;
	#endregion

	#region Methods
	public Dlg_WU_DualColorCtrl()
	{
		bool initialized = false;
		try
		{
			this.InitializeComponent();
			initialized = true;
		}
		finally
		{
			if (!initialized)
			{
				base.Dispose(true);
			}
		}
	}

	public void DisplayDualColor(Color A_Color1, Color A_Color2)
	{
		this.pictureBoxColor1.BackColor = A_Color1;
		this.pictureBoxColor2.BackColor = A_Color2;
	}

	public void InitDualColor()
	{
		this.pictureBoxColor1.BackColor = Color.Transparent;
		this.pictureBoxColor2.BackColor = Color.Transparent;
	}

	public void ResizeInParent()
	{
		this.pictureBoxColor1.Location = new Point(0, 0);
		this.pictureBoxColor1.Size = new Size(base.Width / 2, base.Height);
		this.pictureBoxColor2.Location = new Point(this.pictureBoxColor1.Width, 0);
		this.pictureBoxColor2.Size = new Size(base.Width - this.pictureBoxColor1.Width, base.Height);
	}

	public void DisplayDualColor1(Color A_Color)
	{
		this.pictureBoxColor1.BackColor = A_Color;
	}

	public void DisplayDualColor2(Color A_Color)
	{
		this.pictureBoxColor2.BackColor = A_Color;
	}

	[HandleProcessCorruptedStateExceptions]
	protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool
		disposing)
	{
		if (disposing)
		{
			try
			{
				this.ReleaseManagedResources();
			}
			finally
			{
				base.Dispose(true);
			}
		}
		else
		{
			try
			{
				this.ReleaseUnmanagedResources();
			}
			finally
			{
				base.Dispose(false);
			}
		}
	}

	private void ReleaseManagedResources()
	{
		IContainer iContainer = this.components;
		if (iContainer != null)
		{
			iContainer.Dispose();
		}
		this.ReleaseUnmanagedResources();
	}

	private void ReleaseUnmanagedResources()
	{
	}

	private void InitializeComponent()
	{
		this.pictureBoxColor1 = new PictureBox();
		this.pictureBoxColor2 = new PictureBox();
		((ISupportInitialize)this.pictureBoxColor1).BeginInit();
		((ISupportInitialize)this.pictureBoxColor2).BeginInit();
		base.SuspendLayout();
		this.pictureBoxColor1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.pictureBoxColor1.Location = new Point(0, 0);
		this.pictureBoxColor1.Margin = new Padding(0);
		this.pictureBoxColor1.Name = "pictureBoxColor1";
		this.pictureBoxColor1.Size = new Size(20, 20);
		this.pictureBoxColor1.TabIndex = 44;
		this.pictureBoxColor1.TabStop = false;
		this.pictureBoxColor2.Anchor = AnchorStyles.Top | AnchorStyles.Right;
		this.pictureBoxColor2.Location = new Point(20, 0);
		this.pictureBoxColor2.Margin = new Padding(0);
		this.pictureBoxColor2.Name = "pictureBoxColor2";
		this.pictureBoxColor2.Size = new Size(20, 20);
		this.pictureBoxColor2.TabIndex = 45;
		this.pictureBoxColor2.TabStop = false;
		base.Controls.Add(this.pictureBoxColor2);
		base.Controls.Add(this.pictureBoxColor1);
		base.Margin = new Padding(0);
		this.MaximumSize = new Size(41, 20);
		this.MinimumSize = new Size(41, 20);
		base.Name = "Dlg_WU_DualColorCtrl";
		base.Size = new Size(41, 20);
		((ISupportInitialize)this.pictureBoxColor1).EndInit();
		((ISupportInitialize)this.pictureBoxColor2).EndInit();
		base.ResumeLayout(false);
	}
	#endregion
}
