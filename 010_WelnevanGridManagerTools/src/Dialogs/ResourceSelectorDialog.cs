/*
 * Lets the user pick one wireframe resource from a list of prototypes and choose whether a profile
 * is mirrored. The constructor fills the list in the given order. It preselects the entry that
 * matches the selected object's valid resource, ignoring mirroring, and carries the mirrored state
 * over into the check box. The caller reads SelectedResource, which is null when nothing is
 * selected, and MirrorProfile.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Welnevan.Math.LinearAlgebra;
using Welnevan.Wireframe;
using Welnevan.GridManager.GridObjects;
using Welnevan.GridManager.CalculatedObjects;
using System.ComponentModel;

namespace Welnevan.GridManager.Tools.Dialogs
{
    public class ResourceSelectorDialog : PopupDialogBase, IResourceSelectorDialog
    {
        private IContainer components;
        private ListBox lbResources;
        private CheckBox chkMirror;

        public WireframeResource SelectedResource
        {
            get { return (WireframeResource)lbResources.SelectedItem; }
        }

        public bool MirrorProfile
        {
            get { return chkMirror.Checked; }
        }
        private WireframeResource[] _resourcePrototypes;
        public ResourceSelectorDialog()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Hiding the check box does not clear it, so MirrorProfile can still return a state set in
        /// the constructor.
        /// </summary>
        public bool EnableProfileMirroring 
        {
            get { return chkMirror.Visible; }
            set { chkMirror.Visible = value; }
        }

        /// <summary>
        /// Two profile resources match when EqualsExceptMirroring holds. A profile never matches a
        /// non-profile, and two non-profiles fall back to Equals.
        /// </summary>
        private static bool EqualResources(object obj1, object obj2)
        {
            var res1 = (WireframeResource)obj1;
            var res2 = (WireframeResource)obj2;
            var prof1 = res1 as IProfileResource;
            var prof2 = res2 as IProfileResource;
            if (prof1 != null && prof2 != null)
            {
                return prof1.EqualsExceptMirroring(prof2);
            }
            
            return prof1==null && prof2==null && res1.Equals(res2);
        }

        public ResourceSelectorDialog(Vect2 pMousepos, Point pParentLocation, Size pParentSize, GridPolygonObject selectedObject, IEnumerable<WireframeResource> resourcePrototypes)
            : base(pMousepos, pParentLocation, pParentSize, null)
        {
            InitializeComponent();
            Text = GridManagerLocalization.SelectResource;
            chkMirror.Text = GridManagerLocalization.MirrorProfile;
            _resourcePrototypes = resourcePrototypes.ToArray();
            foreach(var resourcePrototype in _resourcePrototypes)
            {
                lbResources.Items.Add(resourcePrototype);
            }

            var validResource = selectedObject.WireframeResourceCollection.ValidResource;
            if (validResource == null) { return; }
            
            var i = 0;
            // Scans linearly for the first matching entry. When nothing matches, i ends equal to
            // Count and no entry is selected.
            for (; i < lbResources.Items.Count && !EqualResources(validResource, lbResources.Items[i]); i++){}

            if (i >= lbResources.Items.Count) { return; }

            lbResources.SelectedIndex = i;
            var pRes = validResource as IProfileResource;
            // Matching ignores mirroring, so a mirrored profile selects its unmirrored prototype
            // and the mirror state is shown by checking the box instead.
            if (pRes == null || !pRes.Mirrored) { return; }

            chkMirror.Checked = true;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lbResources = new ListBox();
            this.chkMirror = new CheckBox();
            this.SuspendLayout();
            this.btnOk.Location = new Point(110, 210);
            this.btnOk.Size = new Size(47, 21);
            this.lbResources.Dock = DockStyle.Top;
            this.lbResources.FormattingEnabled = true;
            this.lbResources.Location = new Point(0, 0);
            this.lbResources.Name = "lbResources";
            this.lbResources.Size = new Size(169, 199);
            this.lbResources.TabIndex = 1;
            this.chkMirror.AutoSize = true;
            this.chkMirror.Location = new Point(12, 213);
            this.chkMirror.Name = "chkMirror";
            this.chkMirror.Size = new Size(83, 17);
            this.chkMirror.TabIndex = 2;
            this.chkMirror.Text = "Mirror profile";
            this.chkMirror.UseVisualStyleBackColor = true;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(169, 242);
            this.Controls.Add(this.chkMirror);
            this.Controls.Add(this.lbResources);
            this.Name = "ResourceSelectorDialog";
            this.Text = "Select Resource";
            this.Controls.SetChildIndex(this.btnOk, 0);
            this.Controls.SetChildIndex(this.lbResources, 0);
            this.Controls.SetChildIndex(this.chkMirror, 0);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
