using System.Windows.Forms;

namespace Velranex
{

    partial class Dlg_WF_BalustradeDimension
    {

        private void Translate()
        {
            var trans = new HN_Translation("WF_BALUSTR");
            bt_Cancel.Text       = trans.TransDefButton(2, bt_Cancel.Text);
            bt_OK.Text           = trans.TransDefButton(1, bt_OK.Text);
            Text                 = trans.TransStatic(0, Text);
            trans.TranslateGroupBox(gb_distances, 1);
            trans.TranslateGroupBox(gb_defaultTypes, 2);
            trans.TranslateGroupBox(gb_postDistribution, 3);
            trans.TranslateGroupBox(gb_dimensioning, 4);
            trans.TranslateLabel(lb_balusterInteraxis, 5);
            trans.TranslateLabel(lb_drillingInteraxis, 6);
            trans.TranslateLabel(lb_edgeType, 7);
            trans.TranslateLabel(lb_slabSetback, 8);
            trans.TranslateLabel(lb_distribution, 9);
            trans.TranslateLabel(lb_numberOfPanes, 10);
            trans.TranslateLabel(lb_Length, 11);
            trans.TranslateLabel(b_infilltype, 12);
            trans.TranslateRadioButton(rb_BalustradingDimension, 13);
            trans.TranslateRadioButton(rb_slabDimension, 14);
            toolTip1.SetToolTip(bt_rightAlignment, trans.TransStatic(1000, "__Distribution from right"));
            toolTip1.SetToolTip(bt_leftAlignment, trans.TransStatic(1001, "__Distribution from left"));
            toolTip1.SetToolTip(bt_centerAlignment, trans.TransStatic(1002, "__Centered distribution"));
            trans.Dispose();
        }
        
		#region Fields

        private unsafe H_BalustradeSegment* previousSegment;
        private unsafe H_BalustradeSegment* segment;
        private unsafe H_BalustradeSegment* nextSegment;
        private double firstEdgeLeftOffset;
        private double firstEdgeRightOffset;
        private double lastEdgeLeftOffset;
        private double lastEdgeRightOffset;
        private unsafe H_Framework* framework;

        private static string defaultEdgeType = "---";
        private static string defaultInfillType = "---";
        #endregion

        #region Properties

        public unsafe H_BalustradeSegment* PreviousSegment { get { return this.previousSegment; } }
        public unsafe H_BalustradeSegment* Segment { get { return this.segment; } }
        public unsafe H_BalustradeSegment* NextSegment { get { return this.nextSegment; } }

        public string EdgeType
        {
            get { return this.cb_edgeType.Items[this.cb_edgeType.SelectedIndex].ToString(); }
        }
        public string InfillType
        {
            get { return this.cb_infillType.Items[this.cb_infillType.SelectedIndex].ToString(); }
        }



        #endregion


        private void ntb_floorDimension_TextChanged(object sender, System.EventArgs e)
        {
            this.UpdateNumberOfFrame();
        }
        private void cb_edgeType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
        }

        private void ntb_nbOfFrame_TextChanged(object sender, System.EventArgs e)
        {
        }





    }
}
