/*
 * Exposes a length part to the context-property system. Most values are read live from the native
 * H_LengthPart through unmanaged getters, while the price, surface, drawing and list properties
 * return backing fields instead of calling native code. Many getters first call
 * H_LengthPart_Property23 and read from what it returns. The left and right end information
 * objects are built on first access and then cached. ReleaseComponents frees the base part's
 * components first, then the drawings, zones and times held here.
 */
using System;
using System.Collections.Generic;

namespace Kernel.dotnet.wrapper
{
	/// <summary>
	/// Wrapper on the H_LengthPart pointer
	/// </summary>
	[ContextClass(TranslateID = 414, DefaultLabel = "Length Part")]
	public partial class LengthPart : Part
	{
		/// <summary>
		/// Backing fields for the price and surface properties; the getters return them as stored,
		/// and a double never assigned reads as 0.
		/// </summary>
		private double _grossPrice;
		private double _surface;
		private double _surfaceMechanical;
		private double _surfaceGrossPrice;
		private double _surfaceMechanicalGrossPrice;
		private double _surfaceDiscount;
		private double _surfaceMechanicalDiscount;
		private double _surfaceMargin;
		private double _surfaceMechanicalMargin;
		private double _discount;
		private double _margin;
		private string _calculationVariable;
		/// <summary>
		/// Null until LeftEndInformation or RightEndInformation is first read, then cached for the
		/// wrapper's lifetime.
		/// </summary>
		private EndInformation _leftEndInformation;
		private EndInformation _rightEndInformation;
		private SurfaceFinish _surfaceFinish;
		/// <summary>
		/// Released in ReleaseComponents; any drawing still null is skipped there.
		/// </summary>
		private ImageDrawing _bendInfoDrawing;
		private ImageDrawing _bendDrawing;
		private ImageDrawing _drawing;
		private ImageDrawing _phiDrawing;
		private List<string> _positions;
		private List<TreatmentInformation> _treatmentInformations;
		/// <summary>
		/// ReleaseComponents iterates _zones and _times without a null check, so both must be
		/// assigned before it runs.
		/// </summary>
		private List<LengthArticleZone> _zones;
		private List<LengthPartComponents> _components;
		private List<ArticleAdditionalTime> _times;

		[ContextProperty(TranslateID = 43, DefaultLabel = "Description")]
		public unsafe string Description
		{
			get
			{
				// Each read copies the native characters into a fresh managed string.
				return new string(GiveMe.stdwstring_Access_Property3(H_LengthPart_Extra.H_LengthPart_Extra_GetDescription(H_LengthPart_Property23((H_LengthPart*)this.pointer))));
			}
		}

		[ContextProperty(TranslateID = 64, DefaultLabel = "Quantity")]
		public unsafe int Quantity
		{
			get
			{
				// Reads through the base H_Part pointer directly, with no cast to H_LengthPart.
				return H_Part_Property103(this.pointer);
			}
		}

		[ContextProperty(TranslateID = 415, DefaultLabel = "Stock Length (mm)")]
		public unsafe double StockLength
		{
			get
			{
				// Taken from the record returned by H_LengthPart_Property23, not from the part
				// itself.
				return H_LengthPart_Extra.H_LengthPart_Extra_GetLength(H_LengthPart_Property23((H_LengthPart*)this.pointer));
			}
		}

		[ContextProperty(TranslateID = 416, DefaultLabel = "External Length (mm)")]
		public unsafe double ExternalLength
		{
			get
			{
				// When H_LengthPart_Property44 is nonzero (the same flag IsSummed reports), the
				// stored H_LengthPart_Property36 value is returned. Otherwise
				// H_LengthPart_ComputeLength runs with both flags true on every read, so the
				// getter's cost depends on that flag.
				return (H_LengthPart_Property44((H_LengthPart*)this.pointer) != 0 ? H_LengthPart_Property36((H_LengthPart*)this.pointer) : H_LengthPart_ComputeLength((H_LengthPart*)this.pointer, true, true));
			}
		}

		[ContextProperty(TranslateID = 417, DefaultLabel = "Internal Length (mm)")]
		public unsafe double InternalLength
		{
			get
			{
				return H_LengthPart_Property104((H_LengthPart*)this.pointer);
			}
		}

		[ContextProperty(TranslateID = 418, DefaultLabel = "Gross Price")]
		public double GrossPrice
		{
			get
			{
				return _grossPrice;
			}
		}

		[ContextProperty(TranslateID = 120, DefaultLabel = "Discount (%)")]
		public double Discount
		{
			get
			{
				return _discount;
			}
		}

		[ContextProperty(TranslateID = 122, DefaultLabel = "Margin (%)")]
		public double Margin
		{
			get
			{
				return _margin;
			}
		}

		[ContextProperty(TranslateID = 419, DefaultLabel = "Weight (kg)")]
		public unsafe double Weight
		{
			get
			{
				H_Part* pointer = this.pointer;
				H_Part* hPartPointer1 = pointer;
				H_LengthPart* pointer1 = (H_LengthPart*)pointer;
				// All three locals hold the same address. The value from GetWeightPerMeter is
				// multiplied by H_LengthPart_Property34 and divided by 1000; for example, 2.5 and
				// 1200 give 2.5 * 1200 / 1000 = 3.
				return H_LengthPart_Extra.H_LengthPart_Extra_GetWeightPerMeter(H_LengthPart_Property23((H_LengthPart*)hPartPointer1)) * (double)H_LengthPart_Property34(pointer1) / 1000;
			}
		}

		[ContextProperty(TranslateID = 420, DefaultLabel = "Additional Number")]
		public unsafe int AdditionalNumber
		{
			get
			{
				return H_LengthPart_Property28((H_LengthPart*)this.pointer);
			}
		}

		[ContextProperty(TranslateID = 421, DefaultLabel = "Calculation Variable")]
		public string CalculationVariable
		{
			get
			{
				return _calculationVariable;
			}
		}

		[ContextProperty(TranslateID = 422, DefaultLabel = "Left End Information")]
		public unsafe EndInformation LeftEndInformation
		{
			get
			{
				// Built once from H_LengthPart_Property9 with NodeIndex.Left; later reads return
				// the same object even if the native data changes.
				if (_leftEndInformation == null)
				{
					H_LengthPart* pointer = (H_LengthPart*)this.pointer;
					_leftEndInformation = new EndInformation(H_LengthPart_Property9(pointer, NodeIndex.Left));
				}
				return _leftEndInformation;
			}
		}

		[ContextProperty(TranslateID = 423, DefaultLabel = "Right End Information")]
		public unsafe EndInformation RightEndInformation
		{
			get
			{
				// Same lazy caching as LeftEndInformation, using NodeIndex.Right.
				if (_rightEndInformation == null)
				{
					H_LengthPart* pointer = (H_LengthPart*)this.pointer;
					_rightEndInformation = new EndInformation(H_LengthPart_Property9(pointer, NodeIndex.Right));
				}
				return _rightEndInformation;
			}
		}

		[ContextProperty(TranslateID = 424, DefaultLabel = "Surface (m²)")]
		public double Surface
		{
			get
			{
				return _surface;
			}
		}

		[ContextProperty(TranslateID = 425, DefaultLabel = "Surface Mechanical (m²)")]
		public double SurfaceMechanical
		{
			get
			{
				return _surfaceMechanical;
			}
		}

		[ContextProperty(TranslateID = 426, DefaultLabel = "Surface Gross Price")]
		public double SurfaceGrossPrice
		{
			get
			{
				return _surfaceGrossPrice;
			}
		}

		[ContextProperty(TranslateID = 427, DefaultLabel = "Surface Mechanical Gross Price")]
		public double SurfaceMechanicalGrossPrice
		{
			get
			{
				return _surfaceMechanicalGrossPrice;
			}
		}

		[ContextProperty(TranslateID = 428, DefaultLabel = "Surface Discount (%)")]
		public double SurfaceDiscount
		{
			get
			{
				return _surfaceDiscount;
			}
		}

		[ContextProperty(TranslateID = 429, DefaultLabel = "Surface Margin (%)")]
		public double SurfaceMargin
		{
			get
			{
				return _surfaceMargin;
			}
		}

		[ContextProperty(TranslateID = 430, DefaultLabel = "Surface Mechanical Discount (%)")]
		public double SurfaceMechanicalDiscount
		{
			get
			{
				return _surfaceMechanicalDiscount;
			}
		}

		[ContextProperty(TranslateID = 431, DefaultLabel = "Surface Mechanical Margin (%)")]
		public double SurfaceMechanicalMargin
		{
			get
			{
				return _surfaceMechanicalMargin;
			}
		}

		[ContextProperty(TranslateID = 432, DefaultLabel = "Correction Left")]
		public unsafe double CorrectionLeft
		{
			get
			{
				return H_LengthPart_Property3((H_LengthPart*)this.pointer);
			}
		}

		[ContextProperty(TranslateID = 433, DefaultLabel = "Correction Right")]
		public unsafe double CorrectionRight
		{
			get
			{
				return H_LengthPart_Property4((H_LengthPart*)this.pointer);
			}
		}

		[ContextProperty(TranslateID = 88, DefaultLabel = "Drawing")]
		public ImageDrawing Drawing
		{
			get
			{
				return _drawing;
			}
		}

		[ContextProperty(TranslateID = 439, DefaultLabel = "Zones")]
		public List<LengthArticleZone> Zones
		{
			get
			{
				return _zones;
			}
		}

		[ContextProperty(TranslateID = 441, DefaultLabel = "Part List Group")]
		public unsafe PartListGroup PartListGroup
		{
			get
			{
				// The raw native value is cast straight to the enum; a value with no named member
				// still casts without error.
				return (PartListGroup)H_LengthPart_Property38(H_LengthPart_Property23((H_LengthPart*)this.pointer));
			}
		}

		[ContextProperty(TranslateID = 442, DefaultLabel = "Construction Display Group")]
		public unsafe ConstructionDisplayGroup ConstructionDisplayGroup
		{
			get
			{
				return (ConstructionDisplayGroup)H_LengthPart_Property35(H_LengthPart_Property23((H_LengthPart*)this.pointer));
			}
		}

		[ContextProperty(TranslateID = 443, DefaultLabel = "Material Type")]
		public unsafe MaterialType MaterialType
		{
			get
			{
				return (MaterialType)H_LengthPart_Property33(H_LengthPart_Property23((H_LengthPart*)this.pointer));
			}
		}

		[ContextProperty(TranslateID = 444, DefaultLabel = "Article Type")]
		public unsafe int ArticleType
		{
			get
			{
				return H_LengthPart_Property37(H_LengthPart_Property23((H_LengthPart*)this.pointer));
			}
		}

		[ContextProperty(TranslateID = 445, DefaultLabel = "Is for optimization?")]
		public unsafe bool IsForOptimization
		{
			get
			{
				// Any nonzero native value counts as true.
				return H_LengthPart_Property26(H_LengthPart_Property23((H_LengthPart*)this.pointer)) != 0;
			}
		}

		[ContextProperty(TranslateID = 446, DefaultLabel = "Is bent?")]
		public unsafe bool IsBent
		{
			get
			{
				return H_LengthPart_Property29((H_LengthPart*)this.pointer);
			}
		}

		[ContextProperty(TranslateID = 447, DefaultLabel = "Is summed?")]
		public unsafe bool IsSummed
		{
			get
			{
				// This is the flag ExternalLength tests to choose between the stored and the
				// computed length.
				return H_LengthPart_Property44((H_LengthPart*)this.pointer) != 0;
			}
		}

		[ContextProperty(TranslateID = 448, DefaultLabel = "Times")]
		public List<ArticleAdditionalTime> Times
		{
			get
			{
				return _times;
			}
		}

		/// <summary>
		/// Upcasts to H_Part* for the base class, then runs init before the object is returned.
		/// </summary>
		public unsafe LengthPart(H_LengthPart* pointer) : base((H_Part*)pointer)
		{
			this.init();
		}

		/// <summary>
		/// Order is base components, then each non-null drawing, then every zone and every time
		/// entry.
		/// </summary>
		public override void ReleaseComponents()
		{
			base.ReleaseComponents();
			{
				ImageDrawing imageDrawing = this._bendInfoDrawing;
				if (imageDrawing != null)
				{
					imageDrawing.Release();
				}
			}
			{
				ImageDrawing imageDrawing1 = this._bendDrawing;
				if (imageDrawing1 != null)
				{
					imageDrawing1.Release();
				}
			}
			{
				ImageDrawing imageDrawing2 = this._drawing;
				if (imageDrawing2 != null)
				{
					imageDrawing2.Release();
				}
			}
			{
				ImageDrawing imageDrawing3 = this._phiDrawing;
				if (imageDrawing3 != null)
				{
					imageDrawing3.Release();
				}
			}
			foreach (LengthArticleZone zone in this._zones)
			{
				zone.Release();
			}
			foreach (ArticleAdditionalTime _time in this._times)
			{
				_time.Release();
			}
		}

		/// <summary>
		/// Gives a typed H_LengthPart view of the inherited H_Part pointer; it is the same address
		/// cast that the getters do inline.
		/// </summary>
		private unsafe H_LengthPart* LengthPartPointer()
		{
			return (H_LengthPart*)this.pointer;
		}
	}
}
