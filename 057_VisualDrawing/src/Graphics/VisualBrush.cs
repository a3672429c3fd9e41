using Welnevan.AppFwExt;
using Welnevan.Math.LinearAlgebra;

namespace VisualDrawing.Graphics
{
	/// <summary>
	/// Defines brush, which is used to fill shapes with color, picture or texture.
	/// </summary>
	public class VisualBrush
	{
		#region Enums

		/// <summary>
		/// Constants of fill styles
		/// </summary>
		public enum FillStyles
		{
			/// <summary>
			/// Solid color
			/// </summary>
			Solid,

			/// <summary>
			/// Vertical stripes
			/// </summary>
			Vertical,

			/// <summary>
			/// Horizontal stripes
			/// </summary>
			Horizontal,

			/// <summary>
			/// Diagonal stripes
			/// </summary>
			Diagonal,

			/// <summary>
			/// Reversed diagonal stripes
			/// </summary>
			ReversedDiagonal,
			
			/// <summary>
			/// Wave pattern
			/// </summary>
			Wave,

			/// <summary>
			/// Stitch pattern
			/// </summary>
			Stitch,

			/// <summary>
			/// Texture
			/// </summary>
			Texture,

			/// <summary>
			/// No fill
			/// </summary>
			Transparent,

			// The names the GDI converter uses, in the order of the styles above.
			DiagCross = Vertical,
			Cross = Horizontal,
			DiagLeft = Diagonal,
			DiagRight = ReversedDiagonal,
			Grid = Stitch,
			Image = Texture,
			Bitmap = Texture,

			// The names the CAD interop uses.
			BackwardDiagonal = ReversedDiagonal,
			DiagonalCross = DiagCross,
			Crosshatch = Cross,
			Hexagonal = Wave,
			Default = Solid,

			// The name the RenviRen grid views use.
			SOLID = Solid
		}
		#endregion



		#region Properties

		/// <summary>
		/// Gets or sets the color that is used to fill the shape.
		/// </summary>
		public Vect4 Color
		{
			get { return mColor; }
			set
			{
				// A change is reported to the owning resource only after the brush is attached to
				// one.
				mColor = value;
				if (mResource != null)
					mResource.OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets or sets the alpha component of the color, which is used to fill the shape.
		/// </summary>
		public double Alpha
		{
			get { return mColor.w; }
			set
			{
				// Only the alpha of the stored color is changed; the other channels stay the same.
				mColor.w = value;
				if (mResource != null)
					mResource.OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets or sets the fill style of the brush.
		/// </summary>
		public FillStyles Style
		{
			get { return mStyle; }
			set
			{
				mStyle = value;
				if (mResource != null)
					mResource.OnBrushChanged();
			}
		}


		/// <summary>
		/// Gets or sets an image, which is used to fill the shape.
		/// </summary>
		public System.Drawing.Image Image
		{
			get { return mImage; }
			set
			{
				mImage = value;
				if (mResource != null)
					mResource.OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets optional folder and a file name of a texture file, which is used to fill the shape.
		/// </summary>
		public string TextureFilename
		{
			get { return mTextureFilename; }
			set
			{
				// The texture file name cannot be null.
				Validator.Check(value, "TextureFilename");
				mTextureFilename = value;
				if (mResource != null)
					mResource.OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets and sets texture scale
		/// </summary>
		public double TextureScale { get; set; }


		/// <summary>
		/// Gets or sets the resource that owns the brush.
		/// </summary>
		public VisualGraphicsResource Resource
		{
			get
			{
				return mResource;
			}
			set
			{
				// The owner cannot be set to null, so a brush stays attached once it has an owner.
				Validator.Check(value, "Resource");
				mResource = value;
			}
		}
		/// <summary>
		/// Internally sets the color of the brush.
		/// </summary>
		internal void SetColor(Vect4 pColor)
		{
			// Unlike the Color property, this does not notify the owner, so it can be used while
			// the resource is being rebuilt.
			mColor = pColor;
		}

		/// <summary>
		/// Internally sets the fill style of the brush.
		/// </summary>
		internal void SetStyle(FillStyles pStyle)
		{
			mStyle = pStyle;
		}

		#endregion



		#region Members

		/// <summary>
		/// Color that is used to fill the shape.
		/// </summary>
		private Vect4 mColor;

		/// <summary>
		/// Fill style.
		/// </summary>
		private FillStyles mStyle;

		/// <summary>
		/// An image, which is used to fill the shape.
		/// </summary>
		private System.Drawing.Image mImage;

		/// <summary>
		/// Optional folder and file name of a texture file, which is used to fill the shape.
		/// </summary>
		private string mTextureFilename;

		/// <summary>
		/// See the Resource property.
		/// </summary>
		protected VisualGraphicsResource mResource = null;

		#endregion



		#region Constructors

		/// <summary>
		/// Constructs instance of <see cref="VisualBrush"/> for the specified color and fill style. Style can be Solid, Vertical, Horizontal,
		/// Diagonal or ReversedDiagonal.
		/// </summary>
		/// <param name="pColor"><see cref="Vect4"/> four-dimensional vector represents color</param>
		/// <param name="pStyle">Style of the brush</param>
		/// <exception cref="System.ArgumentException">
		/// Thrown when pStyle is equal to Texture.
		/// </exception>
		public VisualBrush(Vect4 pColor, FillStyles pStyle = FillStyles.Solid)
		{
			// A texture brush needs a file name or an image, so it must come from one of the other
			// constructors.
			if (pStyle == FillStyles.Texture)
				throw new System.ArgumentException("This constructor can't create texture brush.");
			mColor = pColor;
			mStyle = pStyle;
		}

		/// <summary>
		/// Constructs instance of <see cref="VisualBrush"/> for the specified texture filename. Texture scale is set to 1.0.
		/// </summary>
		/// <param name="pTextureFilename">Texture filename</param>
		public VisualBrush(string pTextureFilename)
			: this(pTextureFilename, 1.0)
		{

		}

		/// <summary>
		/// Constructs instance of <see cref="VisualBrush"/> for the specified texture filename and scale of the texture.
		/// </summary>
		/// <param name="pTextureFilename">Texture filename</param>
		/// <param name="pTextureScale">Scale of texture</param>
		public VisualBrush(string pTextureFilename, double pTextureScale)
		{
			Validator.Check(pTextureFilename, "pTextureFilename");
			mTextureFilename = pTextureFilename;
			// In the color constructor TextureScale is left at zero, because only the texture
			// brushes set it.
			TextureScale = pTextureScale;
			mStyle = FillStyles.Texture;
		}

        /// <summary>
        /// Constructs instance of <see cref="VisualBrush"/> for a image.  Texture scale is set to 1.0.
        /// </summary>
        /// <param name="pImage">The image to use for filling the shape.</param>
        public VisualBrush(System.Drawing.Image pImage)
            : this(pImage, 1.0)
        {
        }

        /// <summary>
        /// Constructs instance of <see cref="VisualBrush"/> for a image.
        /// </summary>
        /// <param name="pImage">The image to use for filling the shape.</param>
        /// <param name="pTextureScale">Scale of the image</param>
        public VisualBrush(System.Drawing.Image pImage, double pTextureScale)
        {
            // The image is not checked, so a null image gives a texture brush with neither an
            // image nor a file name.
            mImage = pImage;
            TextureScale = pTextureScale;
            mStyle = FillStyles.Texture;
        }
		#endregion



		#region Methods

		/// <summary>
		/// Constructs copy of this <see cref="VisualBrush"/> object.
		/// </summary>
		/// <returns>Copy of this <see cref="VisualBrush"/> object</returns>
		public virtual VisualBrush Copy()
		{
		    VisualBrush result;
		    // An image takes precedence over a file name. The image object is shared with the
		    // copy, not duplicated.
		    if (mImage != null)
		        result = new VisualBrush(mImage, TextureScale);
		    else if (mTextureFilename != null)
				result = new VisualBrush(mTextureFilename, TextureScale);
			else
				result = new VisualBrush(mColor, mStyle);
			// The copy keeps the owner, so its changes notify the same resource.
			result.mResource = mResource;
			return result;
		}
		#endregion
	}
}
