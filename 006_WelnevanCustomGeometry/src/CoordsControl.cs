/*
 * A WinForms user control that shows one labelled numeric box per coordinate under an
 * Absolute/Relative button pair, and converts between the two modes with one reference value per
 * coordinate. Callers load it through a Set overload, which stores the reference and
 * coordinate-system data, picks the mode and then writes the displayed values. The Get overloads
 * read absolute values back, adding the references when relative mode is on. Toggling the buttons
 * rewrites the displayed values in place and, in numerical input mode, pushes a matching
 * coordinate-system matrix to the shared manager; ShowCoordSys and HideCoordSys set that matrix on
 * demand.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Generic;
using Welnevan.Math;
using Welnevan.Math.LinearAlgebra;
using static Welnevan.Math.ApproximateComparer;


namespace Welnevan.CustomGeometry
{
public class CoordsControl : System.Windows.Forms.UserControl
{
    #region member declaration

    protected const int Spacing = 5;
    protected const int LabelWidth = 45;
    protected const int TextBoxHeight = Spacing + 15;
    protected const int TextBoxWidth = 70;

    protected System.Collections.Generic.List<Label> mLabels = new System.Collections.Generic.List<Label>();
    protected System.Collections.Generic.List<DoubleTextBox> mTextBoxes = new System.Collections.Generic.List<DoubleTextBox>();
    protected CustomGeometryManager mManager;
    /// <summary>
    /// Holds one reference per text box at the same index; in relative mode a box shows the
    /// absolute value minus this reference.
    /// </summary>
    protected List<double> mReferences = new List<double>();
    protected CoordSysTypes mCoordSys;
    /// <summary>
    /// Origin of the translation matrix that relative mode gives the manager as its coordinate
    /// system.
    /// </summary>
    protected Vect3 mCoordSysLocation;

    private System.ComponentModel.IContainer components;
    protected System.Windows.Forms.RadioButton rbRelative;
    protected System.Windows.Forms.RadioButton rbAbsolute;

    #endregion


    #region constructors

    /// <summary>
    /// pLabels needs at least pCoordsCount entries. Rows start below the buttons and step down 25
    /// pixels each, and the control's height is fitted to the last row: with a button height of 23
    /// and two coordinates, the rows sit at 38 and 63, _YPos ends at 88 and the height becomes 93.
    /// </summary>
    public CoordsControl(int pCoordsCount, string[] pLabels, KeyEventHandler pKeyEventHandler, CustomGeometryManager pManager)
    {
        InitializeComponent();

        mManager = pManager;

        int _YPos = Spacing + rbAbsolute.Height + 10;
        for (int i=0; i<pCoordsCount; i++)
        {
            mLabels.Add(new Label());
            mLabels[i].Location = new System.Drawing.Point(Spacing, _YPos);
            mLabels[i].Size = new System.Drawing.Size(LabelWidth, TextBoxHeight);
            mLabels[i].Text = string.Format("{0}:", pLabels[i]);
            Controls.Add(mLabels[i]);

            mTextBoxes.Add(new DoubleTextBox());
            mTextBoxes[i] = new DoubleTextBox();
            mTextBoxes[i].Location = new System.Drawing.Point(55, _YPos);
            mTextBoxes[i].Size = new System.Drawing.Size(TextBoxWidth, TextBoxHeight);
            mTextBoxes[i].DoubleValue = 0;
            mTextBoxes[i].Enabled = false;
            // Every coordinate box shares the caller's key handler.
            mTextBoxes[i].KeyUp += pKeyEventHandler;
            Controls.Add(mTextBoxes[i]);

            _YPos += 25;

            // A zero reference makes relative and absolute readings equal until Set supplies a
            // real one.
            mReferences.Add(0);
        }

        Size = new System.Drawing.Size(Width, _YPos + Spacing);
        rbRelative.CheckedChanged += new System.EventHandler(this.rbRelative_CheckedChanged);
        // Both buttons sit in this control, so checking either one changes rbAbsolute.Checked;
        // that handler alone does the conversion.
        rbAbsolute.CheckedChanged += new System.EventHandler(this.rbAbsolute_CheckedChanged);
    }

    #endregion


    protected override void OnLoad(System.EventArgs e)
    {
        base.OnLoad(e);
        // The localized captions replace the designer's texts when the control loads.
        LocalizeTexts();
    }


    private void LocalizeTexts()
    {
        rbAbsolute.Text = CultureData.CG_Absolute;
        rbRelative.Text = CultureData.CG_Relative;
    }


    #region public functions

    /// <summary>
    /// The getter reads only rbRelative, while the setter enables or disables both buttons
    /// together.
    /// </summary>
    public bool AbsRelSwitchEnabled
    {
      get
      {
        return rbRelative.Enabled;
      }

      set
      {
        rbAbsolute.Enabled = value;
        rbRelative.Enabled = value;
      }
    }

    public int Dimension
    {
    	get
    	{
    		return mTextBoxes.Count;
    	}
    }

    /// <summary>
    /// Length has no branch in ShowCoordSys or SwitchRel2Abs, so in absolute mode it leaves the
    /// manager's coordinate system unchanged.
    /// </summary>
    public enum CoordSysTypes { World, WorkPlane, Length };

    public CoordSysTypes CoordSys
    {
    	get
    	{
    		return mCoordSys;
    	}
    }

    public Vect3 CoordSysLocation
    {
    	get
    	{
    		return mCoordSysLocation;
    	}
    }

    public void EnableCoords()
    {
        foreach (DoubleTextBox _TextBox in mTextBoxes)
        {
            _TextBox.Enabled = true;
        }
        // After enabling, focus goes to the first box with its text selected, ready for typing.
        SetFocusOnFirst();
    }


    public void DisableCoords()
    {
        foreach (DoubleTextBox _TextBox in mTextBoxes)
        {
            _TextBox.Enabled = false;
        }
    }


    public void CheckAbsolute()
    {
        rbAbsolute.Checked = true;
    }


    public void CheckRelative()
    {
        rbRelative.Checked = true;
    }


    public void SetFocusOnFirst()
    {
        if (mTextBoxes.Count > 0)
        {
            mTextBoxes[0].Focus();
            mTextBoxes[0].SelectAll();
        }
    }


    /// <summary>
    /// In absolute mode, World gives the identity matrix and WorkPlane gives the workplane
    /// transform. In relative mode, a translation to mCoordSysLocation is used whatever the type.
    /// </summary>
    public void ShowCoordSys()
    {
        if (rbAbsolute.Checked)
        {
            if (mCoordSys == CoordSysTypes.World)
			{
				mManager.CoordSys = Matrix4x4.Identity;
			}
			else if (mCoordSys == CoordSysTypes.WorkPlane)
			{
				mManager.CoordSys = mManager.Workplane.WorkPlane.Transform;
			}
        }
        else
        {
			mManager.CoordSys = Matrix4x4.CreateTranslation(mCoordSysLocation);
        }
    }


    /// <summary>
    /// Restores the workplane transform whatever the current mode or coordinate-system type.
    /// </summary>
    public void HideCoordSys()
    {
		mManager.CoordSys = mManager.Workplane.WorkPlane.Transform;
    }


    /// <summary>
    /// A zero reference forces absolute mode and locks the buttons. The mode is chosen before the
    /// reference and the value are stored; the switch itself shifts the boxes using the old
    /// references, but SetValue then overwrites them. Example: value 12 with reference 10 gives
    /// relative mode, the box shows 2, and GetScalar returns 2 + 10 = 12.
    /// </summary>
    public void Set(double pValue, double pReference, CoordSysTypes pCoordSys, Vect3 pCoordSysLocation)
    {
        mCoordSys = pCoordSys;
        mCoordSysLocation = pCoordSysLocation;
        if (LegacyEpsilonApx.IsZero(pReference))
        {
            CheckAbsolute();
            AbsRelSwitchEnabled = false;
        }
        else
        {
            CheckRelative();
            AbsRelSwitchEnabled = true;
        }

        SetReference(pReference);
        SetValue(pValue);
    }

    /// <summary>
    /// Behaves like the scalar overload, but the whole reference vector has to be zero to force
    /// absolute mode.
    /// </summary>
    public void Set(Vect2 pValue, Vect2 pReference, CoordSysTypes pCoordSys, Vect3 pCoordSysLocation)
    {
        mCoordSys = pCoordSys;
        mCoordSysLocation = pCoordSysLocation;
        if (LegacyEpsilonApx.IsZero(pReference))
        {
            CheckAbsolute();
            AbsRelSwitchEnabled = false;
        }
        else
        {
            CheckRelative();
            AbsRelSwitchEnabled = true;
        }

        SetReference(pReference);
        SetValue(pValue);
    }

    public void Set(Vect3 pValue, Vect3 pReference, CoordSysTypes pCoordSys, Vect3 pCoordSysLocation)
    {
        mCoordSys = pCoordSys;
        mCoordSysLocation = pCoordSysLocation;
        if (LegacyEpsilonApx.IsZero(pReference))
        {
            CheckAbsolute();
            AbsRelSwitchEnabled = false;
        }
        else
        {
            CheckRelative();
            AbsRelSwitchEnabled = true;
        }

        SetReference(pReference);
        SetValue(pValue);
    }

    /// <summary>
    /// Only x, y and z of the reference decide the mode; w is still stored and subtracted in
    /// relative mode.
    /// </summary>
    public void Set(Vect4 pValue, Vect4 pReference, CoordSysTypes pCoordSys, Vect3 pCoordSysLocation)
    {
        mCoordSys = pCoordSys;
        mCoordSysLocation = pCoordSysLocation;
        if (LegacyEpsilonApx.IsZero(new Vect3(pReference.x, pReference.y, pReference.z)))
        {
            CheckAbsolute();
            AbsRelSwitchEnabled = false;
        }
        else
        {
            CheckRelative();
            AbsRelSwitchEnabled = true;
        }

        SetReference(pReference);
        SetValue(pValue);
    }


    /// <summary>
    /// The Get methods always return absolute values, and each needs at least as many boxes as the
    /// components it reads.
    /// </summary>
    public double GetScalar()
    {
        if (rbAbsolute.Checked)
        {
            return mTextBoxes[0].DoubleValue;
        }
        else
        {
            return mTextBoxes[0].DoubleValue + mReferences[0];
        }
    }


    public Vect2 GetVect2()
    {
        if (rbAbsolute.Checked)
        {
            return new Vect2(mTextBoxes[0].DoubleValue, mTextBoxes[1].DoubleValue);
        }
        else
        {
            return new Vect2(mTextBoxes[0].DoubleValue + mReferences[0], mTextBoxes[1].DoubleValue + mReferences[1]);
        }
    }


    public Vect3 GetVect3()
    {
        if (rbAbsolute.Checked)
        {
            return new Vect3(mTextBoxes[0].DoubleValue, mTextBoxes[1].DoubleValue, mTextBoxes[2].DoubleValue);
        }
        else
        {
            return new Vect3(mTextBoxes[0].DoubleValue + mReferences[0], mTextBoxes[1].DoubleValue + mReferences[1], mTextBoxes[2].DoubleValue + mReferences[2]);
        }
    }


    public Vect4 GetVect4()
    {
        if (rbAbsolute.Checked)
        {
            return new Vect4(mTextBoxes[0].DoubleValue, mTextBoxes[1].DoubleValue, mTextBoxes[2].DoubleValue, mTextBoxes[3].DoubleValue);
        }
        else
        {
            return new Vect4(mTextBoxes[0].DoubleValue + mReferences[0], mTextBoxes[1].DoubleValue + mReferences[1], mTextBoxes[2].DoubleValue + mReferences[2], mTextBoxes[3].DoubleValue + mReferences[3]);
        }
    }


    /// <summary>
    /// Returns the stored references whatever the mode; the control needs at least three
    /// coordinates.
    /// </summary>
    public Vect3 GetReferenceVect3()
    {
        return new Vect3(mReferences[0], mReferences[1], mReferences[2]);
    }

    
    #endregion


    #region protected functions

    /// <summary>
    /// Fires whenever rbAbsolute gains or loses its check, so it handles both directions of the
    /// toggle.
    /// </summary>
    protected void rbAbsolute_CheckedChanged(object sender, System.EventArgs e)
    {
        if (rbAbsolute.Checked)
        {
            SwitchRel2Abs();
        }
        else
        {
            SwitchAbs2Rel();
        }
        SetFocusOnFirst();
    }


    /// <summary>
    /// Kept empty, because the rbAbsolute handler already covers every toggle.
    /// </summary>
    protected void rbRelative_CheckedChanged(object sender, System.EventArgs e)
    {
    }


    /// <summary>
    /// Turns the displayed absolute values into offsets: absolute 12 with reference 10 becomes 2.
    /// The manager's coordinate system changes only in numerical input mode.
    /// </summary>
    protected void SwitchAbs2Rel()
    {
        for (int i=0; i<mTextBoxes.Count; i++)
        {
            mTextBoxes[i].DoubleValue -= mReferences[i];
        }
        if (mManager.InputMode == CustomGeometryManager.InputModes.Numerical)
        {
			mManager.CoordSys = Matrix4x4.CreateTranslation(mCoordSysLocation);
        }
    }


    /// <summary>
    /// Inverse of SwitchAbs2Rel: offset 2 plus reference 10 shows 12 again.
    /// </summary>
    protected void SwitchRel2Abs()
    {
        for (int i=0; i<mTextBoxes.Count; i++)
        {
            mTextBoxes[i].DoubleValue += mReferences[i];
        }
        if (mManager.InputMode == CustomGeometryManager.InputModes.Numerical)
        {
            if (mCoordSys == CoordSysTypes.World)
			{
				mManager.CoordSys = Matrix4x4.Identity;
			}
			else if (mCoordSys == CoordSysTypes.WorkPlane)
			{
				mManager.CoordSys = mManager.Workplane.WorkPlane.Transform;
			}
        }
    }


    protected void SetValue(int i, double pValue)
    {
        // if absolute coords are wanted, the value is not changed
        // if relative coords are wanted, the reference has to be subtracted
        mTextBoxes[i].DoubleValue = (rbAbsolute.Checked) ? pValue : pValue - mReferences[i];
    }

    protected void SetValue(double pScalar)
    {
        SetValue(0, pScalar);
    }

    protected void SetValue(Vect2 pVect)
    {
        SetValue(0, pVect.x);
        SetValue(1, pVect.y);
    }

    protected void SetValue(Vect3 pVect)
    {
        SetValue(0, pVect.x);
        SetValue(1, pVect.y);
        SetValue(2, pVect.z);
    }

    protected void SetValue(Vect4 pVect)
    {
        SetValue(0, pVect.x);
        SetValue(1, pVect.y);
        SetValue(2, pVect.z);
        SetValue(3, pVect.w);
    }

    
    /// <summary>
    /// Only stores the reference; the displayed values are not adjusted, so callers set the
    /// reference before calling SetValue.
    /// </summary>
    protected void SetReference(int i, double pValue)
    {
        mReferences[i] = pValue;
    }

    protected void SetReference(double pScalar)
    {
        SetReference(0, pScalar);
    }

    protected void SetReference(Vect2 pVect)
    {
        SetReference(0, pVect.x);
        SetReference(1, pVect.y);
    }

    protected void SetReference(Vect3 pVect)
    {
        SetReference(0, pVect.x);
        SetReference(1, pVect.y);
        SetReference(2, pVect.z);
    }

    protected void SetReference(Vect4 pVect)
    {
        SetReference(0, pVect.x);
        SetReference(1, pVect.y);
        SetReference(2, pVect.z);
        SetReference(3, pVect.w);
    }

    #endregion


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
        // The designer container is disposed only on an explicit Dispose call, not from the
        // finalizer.
        if( disposing )
            if( components != null )
            components.Dispose();
        base.Dispose( disposing );
    }

    #region Component Designer generated code
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
		this.rbRelative = new System.Windows.Forms.RadioButton();
		this.rbAbsolute = new System.Windows.Forms.RadioButton();
		this.SuspendLayout();
		// 
		// rbRelative
		// 
		this.rbRelative.Appearance = System.Windows.Forms.Appearance.Button;
		this.rbRelative.Location = new System.Drawing.Point(79, Spacing);
		this.rbRelative.Name = "rbRelative";
		this.rbRelative.Size = new System.Drawing.Size(68, 23);
		this.rbRelative.TabIndex = 9;
		this.rbRelative.TabStop = true;
		this.rbRelative.Text = "Relative";
		this.rbRelative.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.rbRelative.UseVisualStyleBackColor = true;
		// 
		// rbAbsolute
		// 
		this.rbAbsolute.Appearance = System.Windows.Forms.Appearance.Button;
		this.rbAbsolute.Location = new System.Drawing.Point(Spacing, Spacing);
		this.rbAbsolute.Name = "rbAbsolute";
		this.rbAbsolute.Size = new System.Drawing.Size(68, 23);
		this.rbAbsolute.TabIndex = 8;
		this.rbAbsolute.TabStop = true;
		this.rbAbsolute.Text = "Absolute";
		this.rbAbsolute.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
		this.rbAbsolute.UseVisualStyleBackColor = true;
		// 
		// CoordsControl
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.Controls.Add(rbRelative);
		this.Controls.Add(rbAbsolute);
		this.Name = "CoordsControl";
		this.Size = new System.Drawing.Size(153, 179);
		this.ResumeLayout(false);

    }
    #endregion
}

}
