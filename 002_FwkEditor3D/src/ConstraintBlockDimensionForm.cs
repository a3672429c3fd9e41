/*
 * Lets the user edit one dimension of a building block in a small borderless form and, where an
 * infill applies, snaps the value to a blade grid. On load the form finds the upward-facing roof
 * face of the block in the framework wireframe. It spreads from that face to neighbouring faces
 * with the same normal and takes the grid step and offset from an infill whose blade orientation
 * fits the dimension. UpdateLabels recomputes the neighbouring grid values on every text change,
 * and FormClosing validates the text and writes Value. Dim and Framework must be set before Load
 * runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Kernel.dotnet.Framework;
using Welnevan.Wireframe;
using Welnevan.ParametricBlocks;
using Welnevan.MathF.LinearAlgebra;
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Translation = Presentation.Winforms.Translation.H_Translate;

namespace FwkEditor3D
{
    public partial class ConstraintBlockDimensionForm : Form
    {
        /// <summary>
        /// Set only by Escape in ProcessCmdKey, so that FormClosing skips parsing and validation
        /// and leaves Value as it was.
        /// </summary>
        private bool escaping = false;

        /// <summary>
        /// With bladeRest this defines the grid of accepted values, bladeRest + k * bladeStep for
        /// whole k. Both zero means no grid: any parsed value is accepted and the step buttons are
        /// hidden.
        /// </summary>
        private double bladeStep
        {
            get; set;
        }

        private double bladeRest
        {
            get; set;
        }

        /// <summary>
        /// Load reads its Start, End, Object (cast to BuildingBlock) and Value, and its Value is
        /// the fallback whenever the text cannot be parsed.
        /// </summary>
        public ParametricObjectDimension Dim
        {
            get;
            set;
        }

        public Framework Framework
        {
            get; set;
        }

        /// <summary>
        /// Read by the caller after closing: the entered value for valid text, Dim.Value after a
        /// parse failure, untouched after Escape.
        /// </summary>
        public double Value
        {
            get;
            set;
        }

        public ConstraintBlockDimensionForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// FormClosing still runs the grid check and cancels the close if the text is off the grid.
        /// </summary>
        private void bt_ok_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// A 0.0001 distance tolerance instead of exact equality, so coordinates that differ only
        /// by rounding still match.
        /// </summary>
        private bool isIn(WireframeVertex vertex, WireframeFace blockFace)
        {
            foreach (var v in blockFace.Verts)
            {
                if (Vect3F.Distance(vertex.Coords, v.Coords) < 0.0001f)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when every corner of face matches some corner of blockFace; a face with no vertices
        /// gives true.
        /// </summary>
        private bool isIn(WireframeFace face, WireframeFace blockFace)
        {
            foreach (var v in face.Verts)
            {
                if (!isIn(v, blockFace))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Gets a face of the outer wireframe that is either equal or includes the highest BuildingBlockWireframeFace
        /// </summary>
        /// <param name="blockFaces">The blocks</param>
        /// <param name="faces">The wireframe</param>
        /// <returns>the corresponding face</returns>
        private WireframeFace GetCorrespondingWireframeFace(IEnumerable<BuildingBlockWireframeFace> blockFaces, IEnumerable<WireframeFace> faces)
        {
            double height = double.MinValue;
            foreach (var blockFace in blockFaces)
            {
                foreach (var vert in blockFace.Verts)
                {
                    height = Math.Max(vert.Coords.z, height);
                }
            }
            // Only faces whose normal is within about 0.8 degrees of +z count. Block faces are
            // tried in order, and the first wireframe face matching one of them wins; null means
            // no match, and Load then finds no infill.
            foreach (var blockFace in blockFaces)
            {
                if (Vect3F.Dot(blockFace.Normal, new Vect3F(0, 0, 1)) > 0.9999)
                {
                    //higheest face
                    foreach (var face in faces)
                    {
                        if (isIn(face, blockFace))
                        {
                            return face;
                        }
                    }
                }
            }
            return null;
        }

        private List<WireframeFace> GetSiblingWireframeFaces(WireframeFace rootFace, BladeOrientationEnum orientation)
        {
            // The root comes first; a null root gives an empty list.
            List<WireframeFace> faces = new List<WireframeFace>();
            if (rootFace != null)
            {
                faces.Add(rootFace);
                GetSiblingWireframeFaces(faces, rootFace, orientation);
            }
            return faces;
        }

        /// <summary>
        /// Depth-first flood fill: it crosses each edge parallel to the chosen axis, in either
        /// sense, into a neighbour with the same normal within 0.0001, then recurses from it. The
        /// list doubles as the visited set, so each face is added once and cycles end. Any other
        /// orientation adds nothing beyond the root.
        /// </summary>
        private void GetSiblingWireframeFaces(List<WireframeFace> faces, WireframeFace rootFace, BladeOrientationEnum orientation)
        {
            Vect3F otherOrientation;
            //because I haven't checked the direction for orientation correspondence..
            switch (orientation)
            {
                case BladeOrientationEnum.FRP:
                case BladeOrientationEnum.FRP_J90:
                    otherOrientation = new Vect3F(0, 1, 0);
                    break;
                case BladeOrientationEnum.FBRS:
                case BladeOrientationEnum.FBRS_J90:
                    otherOrientation = new Vect3F(1, 0, 0);
                    break;
                default:
                    return;
            }
            foreach (var edge in rootFace.AllEdges)
            {
                Vect3F dir = edge.Direction;
                dir.Normalize();
                if (Math.Abs(Vect3F.Dot(dir, otherOrientation)) > 0.9999)
                {
                    if ((edge.FirstFace != null) && (edge.FirstFace != rootFace) && !faces.Contains(edge.FirstFace))
                    {
                        if ((rootFace.Normal - edge.FirstFace.Normal).Length < 0.0001)
                        {
                            faces.Add(edge.FirstFace);
                            GetSiblingWireframeFaces(faces, edge.FirstFace, orientation);
                        }
                    }
                    if ((edge.SecondFace != null) && (edge.SecondFace != rootFace) && !faces.Contains(edge.SecondFace))
                    {
                        if ((rootFace.Normal - edge.SecondFace.Normal).Length < 0.0001)
                        {
                            faces.Add(edge.SecondFace);
                            GetSiblingWireframeFaces(faces, edge.SecondFace, orientation);
                        }
                    }
                }
            }
        }

        /**
         * Searches the building blocks corresponding face on the hydrowireframe, finds the wireframfaces that are sibblings
         * aligned with the orientation and gets infilltypes from the sibling faces that 
         * 
         * Sets the positions of the buttons accordingly to the blade sizes
         */
        private void ConstraintBlockDimensionForm_Load(object sender, EventArgs e)
        {
            InfillTypeReferencePtr infill = null;
            BuildingBlock bb = Dim.Object as BuildingBlock;
            //is it a dimension of a face, at the most top of our block?
            Vect3F dir = Dim.End - Dim.Start;
            // Only a horizontal dimension is searched for a grid. Example: Start (0,0,3), End
            // (4,0,3) gives dir (1,0,0), dot 1, so FBRS; a dimension along y or at a slant stays
            // FRP.
            if (Math.Abs(dir.z) < 0.0001)
            {
                //now get an orientation
                dir = dir.Normalized;
                BladeOrientationEnum orientation = BladeOrientationEnum.FRP; //default
                if (Math.Abs(Vect3F.Dot(dir, new Vect3F(1, 0, 0))) > 0.9999)
                {
                    orientation = BladeOrientationEnum.FBRS;
                }
                var correspondingFace = GetCorrespondingWireframeFace(bb.Model.RoofFaces, Framework.Wireframe.AllFaces);
                var sibblings = GetSiblingWireframeFaces(correspondingFace, orientation);
                // The loop does not stop at a match, so the last sibling whose blade orientation
                // is in the same family, with or without J90, supplies the grid.
                foreach (HydroWireframeFace sibbling in sibblings)
                {
                    if (sibbling.InfillType != null)
                    {
                        switch (orientation)
                        {
                            case BladeOrientationEnum.FBRS:
                            case BladeOrientationEnum.FBRS_J90:
                                if ((sibbling.InfillType.BladeOrientation == BladeOrientationEnum.FBRS) || (sibbling.InfillType.BladeOrientation == BladeOrientationEnum.FBRS_J90))
                                {
                                    infill = sibbling.InfillType;
                                }
                                break;
                            case BladeOrientationEnum.FRP:
                            case BladeOrientationEnum.FRP_J90:
                                if ((sibbling.InfillType.BladeOrientation == BladeOrientationEnum.FRP) || (sibbling.InfillType.BladeOrientation == BladeOrientationEnum.FRP_J90))
                                {
                                    infill = sibbling.InfillType;
                                }
                                break;
                        }
                    }
                }
            }
            // Without a matching infill both grid values become zero, which UpdateLabels reads as
            // no grid.
            if (infill != null)
            {
                bladeStep = infill.BladeStep;
                bladeRest = infill.BladeRest;
                bt_next.Visible = true;
                bt_previous.Visible = true;
            }
            else
            {
                bladeStep = 0;
                bladeRest = 0;
                bt_next.Visible = false;
                bt_previous.Visible = false;
            }
            tb_dimension.Text = Dim.Value.ToString();
            UpdateLabels();
        }

        // Updates the two buttons and also sets the new value.
        private void UpdateLabels()
        {
            try
            {
                // double.Parse follows the current culture, as do the ToString calls that fill the
                // buttons. Text it rejects lands in the catch, which disables OK and hides both
                // buttons.
                double enteredValue = double.Parse(tb_dimension.Text);
                // Repair Blade deactivated?
                if (bladeStep == 0 && bladeRest == 0)
                {
                    bt_next.Text = "";
                    bt_previous.Text = "";
                    bt_next.Visible = false;
                    bt_previous.Visible = false;
                    bt_ok.Enabled = true;
                }
                else
                {
                    // Lower and upper grid neighbours. With bladeStep 50 and bladeRest 10, 135
                    // gives (135-10)/50 = 2.5, so floor 2 gives 110 and ceiling 3 gives 160.
                    double pValue = Math.Floor((enteredValue - bladeRest) / bladeStep) * bladeStep + bladeRest;
                    double nValue = Math.Ceiling((enteredValue - bladeRest) / bladeStep) * bladeStep + bladeRest;

                    // Do not show the same value on both buttons.
                    if (pValue == enteredValue)
                    {
                        // On the grid the floor equals enteredValue, so the search starts from enteredValue-1: 160
                        // gives floor(149/50) = 2, hence 110.
                        pValue = (Math.Floor((enteredValue - 1 - bladeRest) / bladeStep)) * bladeStep + bladeRest;
                    }

                    if (nValue == enteredValue)
                    {
                        // Same from enteredValue+1: 160 gives ceil(151/50) = 4, hence 210.
                        nValue = Math.Ceiling((enteredValue + 1 - bladeRest) / bladeStep) * bladeStep + bladeRest;
                    }

                    bt_previous.Text = pValue.ToString();
                    bt_next.Text = nValue.ToString();
                    bt_next.Visible = true;
                    bt_previous.Visible = true;

                    // OK is enabled only on the grid: 160 gives (160-10)/50 = 3.0 and enables it,
                    // 135 gives 2.5 and disables it.
                    bt_ok.Enabled = (Math.Abs(((enteredValue - bladeRest) / bladeStep) - Math.Round((enteredValue - bladeRest) / bladeStep)) < 0.0001);
                }
            }
            catch (Exception)
            {
                // On all failures revert to previous value.
                Value = Dim.Value;
                bt_ok.Enabled = false;
                bt_next.Visible = false;
                bt_previous.Visible = false;
            }
        }

        private void ConstraintBlockDimensionForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Applies the same grid test as UpdateLabels, but an off-grid value here keeps the
            // form open.
            if (!escaping)
            {
                try
                {
                    // A parse failure still lets the form close, with Value reset to Dim.Value.
                    double enteredValue = double.Parse(tb_dimension.Text);

                    // Repair Blade deactivated?
                    if (bladeStep == 0 && bladeRest == 0)
                    {
                        Value = enteredValue;
                    }
                    // Repair Blades activated.
                    else
                    {
                        // Is the value correct?
                        if (Math.Abs(((enteredValue - bladeRest) / bladeStep) - Math.Round((enteredValue - bladeRest) / bladeStep)) > 0.0001)
                        {
                            // No... Than stay open.
                            e.Cancel = true;
                        }
                        // or just set new value.
                        else
                        {
                            Value = enteredValue;
                        }
                    }
                }
                catch (Exception)
                {
                    // On all failures revert to previous value.
                    Value = Dim.Value;
                }
            }
        }

        private void tb_dimension_TextChanged(object sender, EventArgs e)
        {
            UpdateLabels();
        }
        
        /// <summary>
        /// Copying the text raises TextChanged before DialogResult starts closing; FormClosing then
        /// parses this grid value and stores it in Value.
        /// </summary>
        private void bt_previous_Click(object sender, EventArgs e)
        {
            tb_dimension.Text = bt_previous.Text;
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Same path as the previous button, with the upper value.
        /// </summary>
        private void bt_next_Click(object sender, EventArgs e)
        {
            tb_dimension.Text = bt_next.Text;
            DialogResult = DialogResult.OK;
        }
        
        /// <summary>
        /// Escape is caught here before the controls see it. Returning true marks the key as
        /// handled.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (keyData == Keys.Escape)
            {
                escaping = true;
                DialogResult = DialogResult.Cancel;
                return true;
            }

            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
