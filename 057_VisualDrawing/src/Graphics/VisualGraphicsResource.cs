using System;
using Welnevan.Math.LinearAlgebra;
using Welnevan.AppFwExt;

namespace VisualDrawing.Graphics
{
	/// <summary>
	/// Defines the graphical look-and-feel of visual drawing elements. Every drawing element
	/// must be associated with a graphic resource before it can be drawn and handled.
	/// </summary>
	public abstract class VisualGraphicsResource : IDisposable
	{
		#region Members

		/// <summary>
		/// Gets the guid, which is the unique identifier of the resource.
		/// </summary>
		public Guid Id { get; private set; }

		/// <summary>
		/// Gets the number of drawing element that is associated with the resource.
		/// All drawing elements must be associated with a graphical resource before
		/// it can be drawn and handled.
		/// </summary>
		public int RefCount { get; private set; }

		/// <summary>
		/// Gets whether this resource has a pen or not.
		/// </summary>
		public bool HasPen { get { return mVBasicPen != null; } }

		/// <summary>
		/// Gets and sets attributes to <see cref="VisualPen"/> object, which is used to draw outline
		/// of an element in the default state.
		/// </summary>
		public VisualPen VBasicPen
		{
			get { return mVBasicPen; }
			set
			{
				// The pen is stored before its owner is set, so a null value throws on the next
				// line after the field has already changed.
				mVBasicPen = value;
				// Owning the pen lets later changes to its color, width or style call back into
				// OnPenChanged.
				mVBasicPen.Resource = this;
				OnPenChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to a <see cref="VisualPen"/> object, which is used to draw
		/// outline of selected element.
		/// </summary>
		public VisualPen VSelectedPen
		{
			get { return mVSelectedPen; }
			set
			{
				mVSelectedPen = value;
				mVSelectedPen.Resource = this;
				OnPenChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to a <see cref="VisualPen"/> object, which is used to draw
		/// outline of hovering element.
		/// </summary>
		public VisualPen VHoveringPen
		{
			get { return mVHoveringPen; }
			set
			{
				mVHoveringPen = value;
				mVHoveringPen.Resource = this;
				OnPenChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to a <see cref="VisualPen"/> object, which is used to draw
		/// outline of grouped element.
		/// </summary>
		public VisualPen VGroupedPen
		{
			get { return mVGroupedPen; }
			set
			{
				mVGroupedPen = value;
				mVGroupedPen.Resource = this;
				OnPenChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to a <see cref="VisualPen"/> object, which is used to draw
		/// outline of not selectable element.
		/// </summary>
		public VisualPen VNotSelectablePen
		{
			get { return mVNotSelectablePen; }
			set
			{
				// Unlike the other pen setters, the owner is not set and OnPenChanged is not
				// called, so the pen keeps whatever owner it had.
				mVNotSelectablePen = value;
			}
		}



		/// <summary>
		/// Gets whether the resource object contains a brush or not.
		/// </summary>
		public bool HasBrush { get { return mVBasicBrush != null; } }

		/// <summary>
		/// Gets and sets attributes to <see cref="VisualBrush"/> object, which is used to fill
		/// of an element in the default state.
		/// </summary>
		public VisualBrush VBasicBrush
		{
			get { return mVBasicBrush; }
			set
			{
				// A null brush throws when its owner is set on the next line, but the field has
				// already been replaced.
				mVBasicBrush = value;
				mVBasicBrush.Resource = this;
				OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to <see cref="VisualBrush"/> object, which is used to fill
		/// of selected element.
		/// </summary>
		public VisualBrush VSelectedBrush
		{
			get { return mVSelectedBrush; }
			set
			{
				mVSelectedBrush = value;
				mVSelectedBrush.Resource = this;
				OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to <see cref="VisualBrush"/> object, which is used to fill
		/// of hovering element.
		/// </summary>
		public VisualBrush VHoveringBrush
		{
			get { return mVHoveringBrush; }
			set
			{
				mVHoveringBrush = value;
				mVHoveringBrush.Resource = this;
				OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to <see cref="VisualBrush"/> object, which is used to fill
		/// of grouped element.
		/// </summary>
		public VisualBrush VGroupedBrush
		{
			get { return mVGroupedBrush; }
			set
			{
				mVGroupedBrush = value;
				mVGroupedBrush.Resource = this;
				OnBrushChanged();
			}
		}

		/// <summary>
		/// Gets and sets attributes to <see cref="VisualBrush"/> object, which is used to fill
		/// of not selectable element.
		/// </summary>
		public VisualBrush VNotSelectableBrush
		{
			get { return mVNotSelectableBrush; }
			set
			{
				// The owner is not set here and OnBrushChanged is not called, unlike the other
				// brush setters.
				mVNotSelectableBrush = value;
			}
		}



		/// <summary>
		/// Gets whether the resource object contains a font or not.
		/// </summary>
		public bool HasFont { get { return mVFont != null; } }

		/// <summary>
		/// Gets and sets attributes to <see cref="VisualFont"/> object, which describes
		/// the font of a text element.
		/// </summary>
		public VisualFont VFont
		{
			get { return mVFont; }
			set
			{
				// A null font throws when its owner is set, after the field has been replaced.
				mVFont = value;
				mVFont.Resource = this;
				OnFontChanged();
			}
		}
		#endregion



		#region Properties

		/// <summary>
		/// Gets whether this <see cref="VisualGraphicsResource"/> object contains a transparent it's brush or not.
		/// </summary>
		public bool HasTransparentBrush
		{
			get
			{
				// Alpha is compared with 0.99999 rather than 1.0, so values that round to just
				// under one still count as transparent. All five brushes must be set, or this
				// throws.
				return mVBasicBrush.Color.w < 0.99999 || mVSelectedBrush.Color.w < 0.99999 || mVHoveringBrush.Color.w < 0.99999
					|| mVNotSelectableBrush.Color.w < 0.99999 || mVGroupedBrush.Color.w < 0.99999;
			}
		}

		/// <summary>
		/// Gets whether this <see cref="VisualGraphicsResource"/> object contains a transparent it's pen or not.
		/// </summary>
		public bool HasTransparentPen
		{
			get
			{
				// All five pens must be set, or this throws. A missing basic pen makes HasPen
				// false, but this getter still dereferences it.
				return mVBasicPen.Color.w < 0.99999 || mVSelectedPen.Color.w < 0.99999 || mVHoveringPen.Color.w < 0.99999
					|| mVNotSelectablePen.Color.w < 0.99999 || mVGroupedPen.Color.w < 0.99999;
			}
		}
		#endregion



		#region Constructors

		/// <summary>
		/// Initializes instance of <see cref="VisualGraphicsResource"/> class with the specified identifier.
		/// </summary>
		/// <param name="pId">Unique identifier of the resource</param>
		protected VisualGraphicsResource(Guid pId)
		{
			Id = pId;
			// A new resource has no users; elements add themselves through IncRefCounter.
			RefCount = 0;
		}
		#endregion



		#region Methods

		/// <summary>
		/// Forces a garbage collection.
		/// </summary>
		public virtual void Dispose()
		{
			// No pen, brush or font is released here; the only work is a full garbage collection.
			GC.Collect();
		}

		/// <summary>
		/// Sets <see cref="VisualPen"/> object, which is used to draw outline of an element in each state.
		/// </summary>
		/// <param name="pPen"></param>
		public void SetPen(VisualPen pPen)
		{
			// The other state pens are copies, so changing the basic pen later does not change the
			// selected, hovering or grouped pens.
			mVBasicPen = pPen;
			if (pPen != null)
			{
				mVBasicPen.Resource = this;
				// Copy keeps the owner of the source pen, which was set on the line above, so the
				// copies also report to this resource.
				mVSelectedPen = pPen.Copy();
				mVHoveringPen = pPen.Copy();
				mVGroupedPen = pPen.Copy();
			}

			// Must run after the basic pen is set, because the dimmed pen is derived from it.
			SetNotSelectablePen();

			OnPenChanged();
		}

		/// <summary>
		/// Sets the color of the pens of all states. The pen of the not selectable state gets
		/// a dimmed version of the color.
		/// </summary>
		/// <param name="newColor">New color of the pen</param>
		public void SetPenColor(Vect4 newColor)
		{
			// All five pens must exist. Each Color setter calls OnPenChanged, so this makes up to
			// five notifications.
			mVBasicPen.Color = newColor;
			mVSelectedPen.Color = newColor;
			mVHoveringPen.Color = newColor;
			mVGroupedPen.Color = newColor;
			// The not selectable pen is dimmed from the new basic color, not copied.
			mVNotSelectablePen.Color = GetDimmedColor(mVBasicPen.Color);
		}

		/// <summary>
		/// Sets colors of all pens in respective states.
		/// </summary>
		/// <param name="newColor">New color of the pen in default state</param>
		/// <param name="selectionColor">New color of the pen in selected state</param>
		/// <param name="hoveringColor">New color of the pen in hovering state</param>
		/// <param name="groupedColor">New color of the pen in grouped state</param>
		public void SetPenColors(Vect4 newColor, Vect4 selectionColor, Vect4 hoveringColor, Vect4 groupedColor)
		{
			// The not selectable pen always follows the basic color, never the selection, hovering
			// or grouped color.
			mVBasicPen.Color = newColor;
			mVSelectedPen.Color = selectionColor;
			mVHoveringPen.Color = hoveringColor;
			mVGroupedPen.Color = groupedColor;
			mVNotSelectablePen.Color = GetDimmedColor(mVBasicPen.Color);
		}

		/// <summary>
		/// Sets pen objects of all states.
		/// </summary>
		/// <param name="pBasicPen"><see cref="VisualPen"/> object to draw the outline of an element in the default state</param>
		/// <param name="pSelectedPen"><see cref="VisualPen"/> object to draw the outline of an selected element</param>
		/// <param name="pHoveringPen"><see cref="VisualPen"/> object to draw the outline of an element currently under cursor</param>
		/// <param name="pGroupedPen"><see cref="VisualPen"/> object to draw the outline of an element in a group</param>
		public void SetPens(VisualPen pBasicPen, VisualPen pSelectedPen, VisualPen pHoveringPen, VisualPen pGroupedPen)
		{
			mVBasicPen = pBasicPen;

			// With a null basic pen the state pens are left as they were, as SetPen does.
			if (pBasicPen != null)
			{
				// A given pen is used as is, not copied, so a caller that keeps it can change this
				// resource through it.
				mVSelectedPen = pSelectedPen == null ? mVBasicPen.Copy() : pSelectedPen;
				mVHoveringPen = pHoveringPen == null ? mVBasicPen.Copy() : pHoveringPen;
				mVGroupedPen = pGroupedPen == null ? mVBasicPen.Copy() : pGroupedPen;

				// The owner is set after the fallback copies, so pens passed in from another resource
				// are taken over by this one.
				mVBasicPen.Resource = this;
				mVSelectedPen.Resource = this;
				mVHoveringPen.Resource = this;
				mVGroupedPen.Resource = this;
			}

			SetNotSelectablePen();

			OnPenChanged();
		}

		/// <summary>
		/// Sets <see cref="VisualPen"/> object, which is used to draw an element in state where it is not selectable.
		/// </summary>
		protected void SetNotSelectablePen()
		{
			// With no basic pen the old not selectable pen is left in place.
			if (mVBasicPen != null)
			{
				// Copy keeps the dash pattern, width and style; only the color is dimmed.
				mVNotSelectablePen = mVBasicPen.Copy();
				mVNotSelectablePen.Color = GetDimmedColor(mVBasicPen.Color);
			}
		}



		/// <summary>
		/// Sets <see cref="VisualBrush"/> object, which is used to fill an element in the default state.
		/// </summary>
		/// <param name="pBrush">New brush</param>
		public void SetBrush(VisualBrush pBrush)
		{
			// Brushes follow the same rules as pens: the state brushes are independent copies, and
			// a null brush leaves the old state brushes in place.
			mVBasicBrush = pBrush;
			if (pBrush != null)
			{
				mVBasicBrush.Resource = this;
				mVSelectedBrush = pBrush.Copy();
				mVHoveringBrush = pBrush.Copy();
				mVGroupedBrush = pBrush.Copy();
			}

			SetNotSelectableBrush();

			OnBrushChanged();
		}

		/// <summary>
		/// Sets the color of the brushes of all states. The brush of the not selectable state gets
		/// a dimmed version of the color.
		/// </summary>
		/// <param name="newColor">New color of the brush</param>
		public void SetBrushColor(Vect4 newColor)
		{
			mVBasicBrush.Color = newColor;
			mVSelectedBrush.Color = newColor;
			mVHoveringBrush.Color = newColor;
			mVGroupedBrush.Color = newColor;
			// The not selectable brush is dimmed from the new basic color. All five brushes must
			// exist.
			mVNotSelectableBrush.Color = GetDimmedColor(mVBasicBrush.Color);
		}

		/// <summary>
		/// Sets colors of all brushes in respective states.
		/// </summary>
		/// <param name="newColor">New color of the brush in default state</param>
		/// <param name="selectionColor">New color of the brush in selected state</param>
		/// <param name="hoveringColor">New color of the brush in hovering state</param>
		/// <param name="groupedColor">New color of the brush in grouped state</param>
		public void SetBrushColors(Vect4 newColor, Vect4 selectionColor, Vect4 hoveringColor, Vect4 groupedColor)
		{
			mVBasicBrush.Color = newColor;
			mVSelectedBrush.Color = selectionColor;
			mVHoveringBrush.Color = hoveringColor;
			mVGroupedBrush.Color = groupedColor;
			mVNotSelectableBrush.Color = GetDimmedColor(mVBasicBrush.Color);
		}

		/// <summary>
		/// Sets alpha value of all brushes in respective states.
		/// </summary>
		/// <param name="alpha">Alpha value of the brushes</param>
		public void SetBrushAlpha(double alpha)
		{
			// The not selectable brush gets the same alpha, so it keeps the transparency of the
			// other states.
			mVBasicBrush.Alpha = alpha;
			mVSelectedBrush.Alpha = alpha;
			mVHoveringBrush.Alpha = alpha;
			mVGroupedBrush.Alpha = alpha;
			// This overwrites the alpha that GetDimmedColor carried over from the basic color.
			mVNotSelectableBrush.Alpha = alpha;
		}

		/// <summary>
		/// Sets brush objects of all states. Brushes of states that are not specified
		/// are copies of the basic brush.
		/// </summary>
		/// <param name="pBasicBrush"><see cref="VisualBrush"/> object to fill an element in the default state</param>
		/// <param name="pSelectedBrush"><see cref="VisualBrush"/> object to fill a selected element</param>
		/// <param name="pHoveringBrush"><see cref="VisualBrush"/> object to fill an element currently under cursor</param>
		/// <param name="pGroupedBrush"><see cref="VisualBrush"/> object to fill an element in a group</param>
		public void SetBrushes(VisualBrush pBasicBrush, VisualBrush pSelectedBrush, VisualBrush pHoveringBrush, VisualBrush pGroupedBrush)
		{
			mVBasicBrush = pBasicBrush;

			// With a null basic brush the state brushes are left as they were, as SetBrush does.
			if (pBasicBrush != null)
			{
				// A given brush is stored, not copied.
				mVSelectedBrush = pSelectedBrush == null ? mVBasicBrush.Copy() : pSelectedBrush;
				mVHoveringBrush = pHoveringBrush == null ? mVBasicBrush.Copy() : pHoveringBrush;
				mVGroupedBrush = pGroupedBrush == null ? mVBasicBrush.Copy() : pGroupedBrush;

				mVBasicBrush.Resource = this;
				mVSelectedBrush.Resource = this;
				mVHoveringBrush.Resource = this;
				mVGroupedBrush.Resource = this;
			}

			SetNotSelectableBrush();

			OnBrushChanged();
		}

		/// <summary>
		/// Sets <see cref="VisualBrush"/> object, which is used to fill an element in state, where it is not selectable.
		/// </summary>
		protected void SetNotSelectableBrush()
		{
			if (mVBasicBrush != null)
			{
				mVNotSelectableBrush = mVBasicBrush.Copy();
				mVNotSelectableBrush.Color = GetDimmedColor(mVBasicBrush.Color);
			}
		}



		/// <summary>
		/// Sets a <see cref="VisualFont"/> object, which describes the font of a text element.
		/// </summary>
		/// <param name="pFont">A <see cref="VisualFont"/> object to describe the font of a text element</param>
		public void SetFont(VisualFont pFont)
		{
			mVFont = pFont;
			mVFont.Resource = this;
			OnFontChanged();
		}



		/// <summary>
		/// Sets pen, brush and font of this resource to copies of pen, brush and font of the specified resource object.
		/// </summary>
		/// <param name="pRsc">Graphical resource object to copy the pen, brush and font from</param>
		public void Set(VisualGraphicsResource pRsc)
		{
			// The source must not be null; every part is copied, so the two resources share no
			// pen, brush or font objects.
			Validator.Check(pRsc, "pRsc");

			if (pRsc.mVBasicPen != null)
			{
				// The state pens of the source are copied without a null check, so a source with a
				// basic pen must also have every state pen.
				mVBasicPen = pRsc.mVBasicPen.Copy();
				mVSelectedPen = pRsc.mVSelectedPen.Copy();
				mVHoveringPen = pRsc.mVHoveringPen.Copy();
				mVGroupedPen = pRsc.mVGroupedPen.Copy();
				// Copy carries the owner of the source, so the copies are given this resource as owner.
				mVNotSelectablePen = pRsc.mVNotSelectablePen.Copy();
				mVBasicPen.Resource = this;
				mVSelectedPen.Resource = this;
				mVHoveringPen.Resource = this;
				mVGroupedPen.Resource = this;
				mVNotSelectablePen.Resource = this;
			}
			else
			{
				mVBasicPen = null;
				mVSelectedPen = null;
				mVHoveringPen = null;
				mVGroupedPen = null;
				mVNotSelectablePen = null;
			}

			if (pRsc.mVBasicBrush != null)
			{
				mVBasicBrush = pRsc.mVBasicBrush.Copy();
				mVSelectedBrush = pRsc.mVSelectedBrush.Copy();
				mVHoveringBrush = pRsc.mVHoveringBrush.Copy();
				mVGroupedBrush = pRsc.mVGroupedBrush.Copy();
				mVNotSelectableBrush = pRsc.mVNotSelectableBrush.Copy();
				mVBasicBrush.Resource = this;
				mVSelectedBrush.Resource = this;
				mVHoveringBrush.Resource = this;
				mVGroupedBrush.Resource = this;
				mVNotSelectableBrush.Resource = this;
			}
			else
			{
				mVBasicBrush = null;
				mVSelectedBrush = null;
				mVHoveringBrush = null;
				mVGroupedBrush = null;
				mVNotSelectableBrush = null;
			}

			// The font copy is also given this resource as owner.
			mVFont = pRsc.mVFont != null ? pRsc.mVFont.Copy() : null;
			if (mVFont != null)
				mVFont.Resource = this;

			// Notifications are sent only after everything is replaced, so handlers see a
			// consistent resource.
			OnBrushChanged();
			OnPenChanged();
			OnFontChanged();
		}


		/// <summary>
		/// Computes the color, which is used to draw an element in the state, where the element cannot be selected.
		/// </summary>
		/// <param name="pColor">Original color of the pen or the brush</param>
		/// <returns>A color, which is used to draw an element in the state, where the element cannot be selected</returns>
		private static Vect4 GetDimmedColor(Vect4 pColor)
		{
			// The result is a grey between 0.6 and 1.0 that keeps the original alpha.
			double diff = 0.6;

			// The average of the three color channels is used as the brightness.
			double average = (pColor.x + pColor.y + pColor.z) / 3;
			// Example: for (0, 0.5, 1) the average is 0.5, and 0.6 + 0.5 * 0.4 = 0.8, so the
			// result is (0.8, 0.8, 0.8, w).
			double newC = diff + average * (1 - diff);
			return new Vect4(newC, newC, newC, pColor.w);
		}

		public abstract VisualGraphicsResource Clone();

		public abstract void OnPenChanged();

		public abstract void OnBrushChanged();

		public abstract void OnFontChanged();
		#endregion



		#region Reference counter

		/// <summary>
		/// Increases the number of drawing elements that reference to this resource
		/// </summary>
		public void IncRefCounter()
		{
			RefCount++;
		}

		/// <summary>
		/// Decreases the number of drawing elements that reference to this resource
		/// </summary>
		/// <exception cref="Exception">
		/// If called on a resource with zero reference counter.
		/// </exception>
		public void DecRefCounter()
		{
			// The count is not changed before the check, so a failed call leaves it at zero.
			if (RefCount == 0)
			{
				throw new Exception("Reference counter can't go under zero.");
			}
			RefCount--;
		}
		#endregion



		#region Members

		/// <summary>
		/// <see cref="VisualPen"/> object, which is used to draw outline of an element in the default state.
		/// </summary>
		protected VisualPen mVBasicPen;

		/// <summary>
		/// <see cref="VisualPen"/> object, which is used to draw outline of a selected element.
		/// </summary>
		protected VisualPen mVSelectedPen;

		/// <summary>
		/// <see cref="VisualPen"/> object, which is used to draw outline of an element currently
		/// under cursor.
		/// </summary>
		protected VisualPen mVHoveringPen;

		/// <summary>
		/// <see cref="VisualPen"/> object, which is used to draw outline of an element that is present
		/// on an another element in <see cref="VisualGroup"/> group.
		/// </summary>
		protected VisualPen mVGroupedPen;

		/// <summary>
		/// <see cref="VisualPen"/> object, which is used to draw outline of an element in the state, where it is
		/// not selectable.
		/// </summary>
		protected VisualPen mVNotSelectablePen;

		/// <summary>
		/// <see cref="VisualBrush"/> object, which is used to fill an element in the default state.
		/// </summary>
		protected VisualBrush mVBasicBrush;

		/// <summary>
		/// <see cref="VisualBrush"/> object, which is used to fill a selected element.
		/// </summary>
		protected VisualBrush mVSelectedBrush;

		/// <summary>
		/// <see cref="VisualBrush"/> object, which is used to fill an element currently
		/// under cursor.
		/// </summary>
		protected VisualBrush mVHoveringBrush;

		/// <summary>
		/// <see cref="VisualBrush"/> object, which is used to fill an element that is present
		/// on an another element in <see cref="VisualGroup"/> group.
		/// </summary>
		protected VisualBrush mVGroupedBrush;

		/// <summary>
		/// <see cref="VisualBrush"/> object, which is used to fill an element in the state, where it is
		/// not selectable.
		/// </summary>
		protected VisualBrush mVNotSelectableBrush;

		/// <summary>
		/// <see cref="VisualFont"/> object, which describes the font of text element.
		/// </summary>
		protected VisualFont mVFont;
		#endregion
	}
}
