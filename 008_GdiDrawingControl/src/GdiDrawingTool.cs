using System.Windows.Forms;
using VisualDrawing;

namespace GdiDrawingControl
{
	/// <summary>
	/// Base class for visual drawing tools that uses GDI+ API functionality.
	/// </summary>
    public abstract class GdiDrawingTool : VisualDrawingTool
    {
        #region Constructors
        /// <summary>
        /// Constructor 1.
        /// </summary>
        protected GdiDrawingTool(): base()
        {
        }

        /// <summary>
        /// Constructor 2.
        /// </summary>
        /// <param name="pAppExec"> Methods call back.</param>
        protected GdiDrawingTool(ApplicationExecute pAppExec) : base(pAppExec) { } 
        #endregion

        #region properties and fields
        public GdiUserControl GdiDrawingControl
		{
			// Cast throws when the tool is attached to a control that is not a GdiUserControl.
			get{ return (GdiUserControl)mControl; }
        } 
        #endregion

		#region Keyboard event handling
		/// <summary>
		/// Empty defaults, so tools override only the key events they handle.
		/// </summary>
		public virtual void OnKeyDown(System.Windows.Forms.KeyEventArgs e){}
        public virtual void OnKeyUp(System.Windows.Forms.KeyEventArgs e){}
        public virtual void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e){}
		#endregion
    }
}
