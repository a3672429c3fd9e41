using System;
using System.Windows.Forms;

namespace Velranex
{
    /// <summary>
    /// The dimensions of a segment of a balustrade: its length (of the balustrade or of the slab),
    /// the distances of its balusters and drillings, the setback from the slab, how its posts are
    /// distributed, the number of frames that follows, and the default edge and infill types of the
    /// framework. Ok writes them to the segment.
    /// </summary>
    public partial class Dlg_WF_BalustradeDimension
    {
        public unsafe Dlg_WF_BalustradeDimension(H_Framework* framework, H_BalustradeSegment* previousSegment, H_BalustradeSegment* segment, H_BalustradeSegment* nextSegment)
        {
            InitializeComponent();
            this.framework = framework;
            this.previousSegment = previousSegment;
            this.segment = segment;
            this.nextSegment = nextSegment;
        }

        private unsafe void Dlg_WF_BalustradeDimension_Load(object sender, EventArgs e)
        {
            Translate();
            FillTypes(cb_edgeType, defaultEdgeType, global::Module1.Framework_TypeNames(framework, false), Value("EdgeType"));
            FillTypes(cb_infillType, defaultInfillType, global::Module1.Framework_TypeNames(framework, true), Value("InfillType"));
            ntb_floorDimension.Text = Value("Length");
            ntb_distanceBetweenBaluster.Text = Value("BalusterInteraxis");
            ntb_distanceBetweenTrous.Text = Value("DrillingInteraxis");
            ntb_slabOffset.Text = Value("SlabOffset");
            rb_slabDimension.Checked = Value("SlabDimension") == "1";
            rb_BalustradingDimension.Checked = !rb_slabDimension.Checked;
            string alignment = Value("Alignment");
            bt_leftAlignment.Checked = alignment == "0";
            bt_rightAlignment.Checked = alignment == "2";
            bt_centerAlignment.Checked = !bt_leftAlignment.Checked && !bt_rightAlignment.Checked;
            UpdateNumberOfFrame();
        }

        /// <summary>The types of the framework, after the default entry; the segment's type is chosen.</summary>
        private static void FillTypes(ComboBox box, string defaultType, string[] types, string selected)
        {
            box.Items.Clear();
            box.Items.Add(defaultType);
            box.Items.AddRange(types);
            int index = box.Items.IndexOf(selected);
            box.SelectedIndex = index < 0 ? 0 : index;
        }

        private unsafe string Value(string name)
        {
            return segment == null ? "" : global::Module1.BalustradeSegment_Value(segment, name) ?? "";
        }

        private unsafe void SetValue(string name, string value)
        {
            if (segment != null)
            {
                global::Module1.BalustradeSegment_SetValue(segment, name, value);
            }
        }

        /// <summary>
        /// The frames follow from the length (the slab's less its setback on both sides) and the
        /// distance between the balusters: one frame per started distance.
        /// </summary>
        private void UpdateNumberOfFrame()
        {
            double length = ntb_floorDimension.GetNumericValue();
            if (rb_slabDimension.Checked)
            {
                length -= 2 * ntb_slabOffset.GetNumericValue();
            }
            double distance = ntb_distanceBetweenBaluster.GetNumericValue();
            if (distance > 0 && length > 0)
            {
                ntb_nbOfFrame.Text = Math.Max(1, (int)Math.Ceiling(length / distance)).ToString();
            }
        }

        private void ntb_slabOffset_TextChanged(object sender, EventArgs e)
        {
            UpdateNumberOfFrame();
        }

        private void rb_dimensionMode_CheckedChanged(object sender, EventArgs e)
        {
            ntb_slabOffset.Enabled = rb_slabDimension.Checked;
            UpdateNumberOfFrame();
        }

        private void cb_infillType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void bt_OK_Click(object sender, EventArgs e)
        {
            SetValue("Length", ntb_floorDimension.Text);
            SetValue("BalusterInteraxis", ntb_distanceBetweenBaluster.Text);
            SetValue("DrillingInteraxis", ntb_distanceBetweenTrous.Text);
            SetValue("SlabOffset", ntb_slabOffset.Text);
            SetValue("SlabDimension", rb_slabDimension.Checked ? "1" : "0");
            SetValue("Alignment", bt_leftAlignment.Checked ? "0" : bt_rightAlignment.Checked ? "2" : "1");
            SetValue("FrameCount", ntb_nbOfFrame.Text);
            SetValue("EdgeType", EdgeType);
            SetValue("InfillType", InfillType);
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>The dialog keeps the kernel's segments only while it is open.</summary>
        private unsafe void ReleaseUnmanagedResources()
        {
            previousSegment = null;
            segment = null;
            nextSegment = null;
            framework = null;
        }
    }
}
