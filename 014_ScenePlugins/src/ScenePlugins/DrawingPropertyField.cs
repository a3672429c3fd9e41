/*
 * Holds one drawing property's state: an ID, a native scene point, label placement, rounding,
 * visibility and value, plus the WinForms text box and labels that show it. Disposal frees only
 * the native point, through HepMath.delete.
 */
using DotNetInteraction.Geometry;
using HGraphregneDotNet;
using System;

namespace ScenePlugins
{
    unsafe internal class DrawingPropertyField : IDisposable
    {
        public byte ID;
        /// <summary>
        /// This object owns the raw native pointer and deletes it in Dispose. The managed controls
        /// below are not disposed here.
        /// </summary>
        public HGM_Point3D* PointOnScene;
        public LABEL_POSITION LabelPosition;
        public int Round;
        public bool Show;
        public double Value;

        public DevComponents.DotNetBar.Controls.TextBoxX TextBox;
        public System.Windows.Forms.Label Label;
        public System.Windows.Forms.Label Units;
        private void Dispose2()
        {
            HepMath.delete(PointOnScene);
        }
        /// <summary>
        /// Both branches free PointOnScene: the disposing branch calls HepMath.delete directly, and
        /// the other goes through Dispose2, which does the same.
        /// </summary>
        protected virtual unsafe void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I1)] bool disposing)
        {
            if ((disposing))
            {
                HepMath.delete(PointOnScene);
            }
            else
            {
                this.Dispose2();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
