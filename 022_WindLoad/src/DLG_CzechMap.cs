/*
 * A window that shows a clickable region map and reports the clicked region to its listeners. The
 * constructor builds a CTR_MapView inside the group box. It gives the view the map and mask images
 * held as the InitialImage of two picture boxes, plus a table from uint keys to the values 1
 * through 5, and subscribes to the view's RegionClick. A region click closes the dialog and
 * re-raises the event unchanged through raise_RegionClick, so listeners must subscribe before the
 * dialog is shown.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Collections.Generic;
using EvnoroComponents;
using HColorSetting;

namespace WindLoad
{
	/// <summary>
	/// Summary description for DLG_CzechMap.
	/// </summary>
	internal partial class DLG_CzechMap : System.Windows.Forms.Form
	{

        #region Public Properties

        public event MapControlEventHandler RegionClick;


        #endregion


        public DLG_CzechMap(string caption, string close_name)
		{
			// Required for Windows Form Designer support
			InitializeComponent();
			this.velranexGroupBoxMap.Text = "";

			this.Text = caption;
			this.velranexButtonClose.Text = close_name;

			// MapView
            mapView = new CTR_MapView();
            this.velranexGroupBoxMap.Controls.Add(this.mapView);
			this.mapView.Location = new System.Drawing.Point(9, -10);
			this.mapView.Name = "mapView";
			this.mapView.Size = new System.Drawing.Size(600, 558);
			this.mapView.TabIndex = 2;
			this.mapView.TabStop = false;

            // The picture boxes only carry these resource images; the map box is hidden, and both
            // casts need the images to be Bitmaps.
            this.mapView.Map  = (System.Drawing.Bitmap)this.pictureBoxMap.InitialImage;
            this.mapView.Mask = (System.Drawing.Bitmap)this.pictureBoxMask.InitialImage;
		    Dictionary<uint, double> mapping = new Dictionary<uint, double>();
            mapping.Add(0xFFFFFFFE, 1);
            mapping.Add(0xFFF9C476, 2);
            mapping.Add(0xFFF69F2B, 3);
            mapping.Add(0xFFE979A8, 4);
            mapping.Add(0xFFE7452D, 5);
            this.mapView.Mapping = mapping;


			this.mapView.RegionClick += new MapControlEventHandler(this.onRegionClick);
		}

		private void velranexButtonClose_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

        /// <summary>
        /// The sender passed on is the map view, not this dialog.
        /// </summary>
        private void onRegionClick(Object sender, MapControlEventArgs me)
        {
            this.Close();
            raise_RegionClick(sender, me);
        }
	}
}
