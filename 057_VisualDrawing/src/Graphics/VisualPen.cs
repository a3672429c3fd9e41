using Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;

namespace VisualDrawing.Graphics
{
	/// <summary>
	/// <see cref="VisualPen"/> class controls line width and style.
	/// </summary>
	public class VisualPen
	{
		#region Enums

		/// <summary>
		/// Constants of drawing styles
		/// </summary>
		public enum LineStyles
		{
			/// <summary>
			/// Solid line
			/// </summary>
			Solid,

			/// <summary>
			/// Dash line
			/// </summary>
			Dash,

			/// <summary>
			/// Dot line
			/// </summary>
			Dot,

			/// <summary>
			/// Dash-dot line
			/// </summary>
			DashDot,

			/// <summary>
			/// Dash-dot-dot line
			/// </summary>
			DashDotDot,

			/// <summary>
			/// Custom specified by <see cref="DashPattern"/> object
			/// </summary>
			Custom,

			// The names the GDI tools use.
			Normal = Solid,
			SolidDotted = Dot,
			DashCustom = Custom,

			// The name the grid manager uses.
			Dashed = Dash,

			// The names the CAD interop uses.
			Dash2 = DashDot,
			Dash3 = DashDotDot,
			Pattern = Custom,
			Default = Solid,

			// The names the RenviRen grid views use.
			SOLID = Solid,
			SEMI_SHADY = Dot,

			// The name the print preview (044) uses.
			Dotted = Dot
		}
		#endregion



		#region Members

		/// <summary>
		/// See the Style Property.
		/// </summary>
		private LineStyles mStyle;

		/// <summary>
		/// See the Width Property.
		/// </summary>
		private int mWidth;

		/// <summary>
		/// See the Color Property.
		/// </summary> 
		private Vect4 mColor;

		/// <summary>
		/// See the Resource Property.
		/// </summary>
		private VisualGraphicsResource mResource = null;
        #endregion



		#region Properties

		/// <summary>
		/// Gets or sets the color that is used to draw the shape.
		/// </summary>
		public Vect4 Color
		{
			get { return mColor; }
			set
			{
				mColor = value;
				if (mResource != null)
					mResource.OnPenChanged();
			}
		}

		/// <summary>
		/// Gets or sets the alpha component of the color, which is used to draw the shape.
		/// </summary>
		public double Alpha
		{
			get { return mColor.w; }
			set
			{
				mColor.w = value;
				// Only the alpha channel changes; the owner is notified as for Color.
				if (mResource != null)
					mResource.OnPenChanged();
			}
		}

		/// <summary>
		/// Gets or sets the width of the pen.
		/// </summary>
		public int Width
		{
			get { return mWidth; }
			set 
			{
				// The setter requires a width of at least one, but the constructor and SetWidth
				// accept any value.
				if (value < 1)
					throw new System.ArgumentException("Width must be greater than or equal to 1.");
				mWidth = value;
				if (mResource != null)
					mResource.OnPenChanged();
			}
		}

		/// <summary>
		/// Gets or sets the style of the pen.
		/// </summary>
		public LineStyles Style
		{
			get { return mStyle; }
			set
			{
				mStyle = value;
				if (mResource != null)
					mResource.OnPenChanged();
			}
		}

		/// <summary>
		/// Gets or sets Resource property.
		/// </summary>
		public VisualGraphicsResource Resource
		{
			get
			{
				return mResource;
			}
			set
			{
				Validator.Check(value, "Resource");
				mResource = value;
			}
		}

		/// <summary>
		/// Gets or sets the dash pattern of the pen used to draw lines in the custom style.
		/// </summary>
		public float[] DashPattern { get; set; }
		#endregion



		#region Methods

		/// <summary>
		/// Internally sets the color of the pen.
		/// </summary>
		internal void SetColor(Vect4 pColor)
		{
			// These internal setters skip the owner notification and, for width, the range check.
			mColor = pColor;
		}

		/// <summary>
		/// Internally sets the width of the pen.
		/// </summary>
		internal void SetWidth(int pWidth)
		{
			mWidth = pWidth;
		}

		/// <summary>
		/// Internally sets the style of the pen.
		/// </summary>
		internal void SetStyle(LineStyles pStyle)
		{
			mStyle = pStyle;
		}

		/// <summary>
		/// Constructs a copy of this <see cref="VisualPen"/> object.
		/// </summary>
		/// <returns>Constructs a copy of this <see cref="VisualPen"/> object</returns>
		public VisualPen Copy()
		{
			return new VisualPen(mColor, mWidth, mStyle)
			{
				mResource = mResource,
				DashPattern = DashPattern
			};
		}
		#endregion



		#region Constructors

		/// <summary>
		/// Initializes new instance of VisualPen class with the specified color,
		/// width and style.
		/// </summary>
		/// <param name="pColor">Color of the pen</param>
		/// <param name="pWidth">Width of the pen in logical units</param>
		/// <param name="pStyle">Style of a pen</param>
		public VisualPen(Vect4 pColor, int pWidth = 1, LineStyles pStyle = LineStyles.Solid)
		{
			mColor = pColor;
			mWidth = pWidth;
			mStyle = pStyle;
		}
		#endregion
	}
}
