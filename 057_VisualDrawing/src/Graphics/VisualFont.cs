using System;
using Welnevan.AppFwExt;

namespace VisualDrawing.Graphics
{
	/// <summary>
	/// <see cref="VisualFont"/> class specifies the attributes of the font used to draw text.
	/// </summary>
	public class VisualFont
	{
		#region Members

		/// <summary>
		/// See FamilyName Property.
		/// </summary>
		private string mFamilyName;

		/// <summary>
		/// See Size Property.
		/// </summary>
		private double mSize;

		/// <summary>
		/// See IsBold Property.
		/// </summary>
		private bool mIsBold;

		/// <summary>
		/// See IsItalic Property.
		/// </summary>
		private bool mIsItalic;

		/// <summary>
		/// See IsUnderLined Property.
		/// </summary>
		private bool mIsUnderlined;

		/// <summary>
		/// See Resource Property.
		/// </summary>
		private VisualGraphicsResource mResource;
		#endregion



		#region Properties

		/// <summary>
		/// Gets or sets true type font family name.
		/// </summary>
        public string FamilyName
        {
            get { return mFamilyName; }
            set
            {
                // The family name cannot be null.
                Validator.Check(value, "FamilyName property");
                mFamilyName = value;
                if (mResource != null)
                    mResource.OnFontChanged();
            }
        }

        /// <summary>
        /// Gets or sets size of the font in the points.
        /// </summary>
        public double Size
        {
            get { return mSize; }
            set
            {
                // Zero and negative sizes are rejected, which is the same rule as the constructor.
                if (value <= 0)
                    throw new ArgumentException("pSize parameter must be greater than 0.");

                mSize = value;
                if (mResource != null)
                    mResource.OnFontChanged();
            }
        }

		/// <summary>
		/// Gets whether the text is displayed in bold or not.
		/// </summary>
		public bool IsBold
		{
			get { return mIsBold; }
			set
			{
				mIsBold = value;
				if (mResource != null)
					mResource.OnFontChanged();
			}
		}

		/// <summary>
		/// Gets whether the text is displayed in italic or not.
		/// </summary>
		public bool IsItalic
		{
			get { return mIsItalic; }
			set
			{
				mIsItalic = value;
				if (mResource != null)
					mResource.OnFontChanged();
			}
		}

		/// <summary>
		/// Gets whether text is underlined or not.
		/// </summary>
		public bool IsUnderLined
		{
			get { return mIsUnderlined; }
			set
			{
				mIsUnderlined = value;
				if (mResource != null)
					mResource.OnFontChanged();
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
				// The owner cannot be cleared once set.
				Validator.Check(value, "Resource");
				mResource = value;
			}
		}
		#endregion



		#region Constructors

		/// <summary>
		/// Constructs instance of <see cref="VisualFont"/> object with the specified parameters.
		/// </summary>
		/// <param name="pFamilyName">True type font family name</param>
		/// <param name="pSize">Size of the font in the points</param>
		/// <param name="pIsBold">Indicates whether the text is displayed in bold or not.</param>
		/// <param name="pIsItalic">Indicates whether the text is displayed in italic or not.</param>
		/// <param name="pIsUnderLined">Indicates true text is underlined or not.</param>
		/// <exception cref="System.ArgumentException">
		/// Thrown when size is less than or equal to 0.
		/// </exception>
		public VisualFont(string pFamilyName, double pSize, bool pIsBold, bool pIsItalic, bool pIsUnderLined)
		{
			Validator.Check(pFamilyName, "pFamilyName");

			if (pSize <= 0)
				throw new ArgumentException("pSize parameter must be greater than 0.");

			mFamilyName = pFamilyName;
			mSize = pSize;
			mIsBold = pIsBold;
			mIsItalic = pIsItalic;
			mIsUnderlined = pIsUnderLined;
		}
		#endregion



		#region Methods

		/// <summary>
		/// Constructs copy of this <see cref="VisualFont"/> object.
		/// </summary>
		/// <returns>Copy of this <see cref="VisualFont"/> object</returns>
		public VisualFont Copy()
		{
			// The family name string is copied, and the copy keeps the same owning resource.
			return new VisualFont((string)mFamilyName.Clone(), mSize, mIsBold, mIsItalic, mIsUnderlined) { mResource = mResource };
		}
		#endregion
	}
}
