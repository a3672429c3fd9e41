/*
 * Extends the library single-slope block with its own depth dimension and a slope shape object,
 * converting between the wireframe (W) and displayed (D) values of depth, eave height and ridge
 * height. Setting a D value writes it into the dimension or the shape, recomputes the shape from
 * D, then pushes the resulting W values into the base block. ShapeReference must be assigned
 * before any method that reads it is called. The depth dimension is skipped in serialization and
 * rebuilt by the constructor.
 */
using System;
using System.Collections.Generic;

using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.ParametricBlocks;
using RenviRen.Structure;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.Geometry.Blocks
{
	[Serializable]
	public class PB002 : Welnevan.ParametricBlocks.PB002, IHydroBlock
	{
		/// <summary>
		/// This is the only dimension the class holds itself; the eave and ridge heights live on
		/// ShapeReference.
		/// </summary>
		[Welnevan.Serialization.Attributes.Skip]
		private BlockDimension mDepthDimension;

		[Welnevan.Serialization.Attributes.Skip]
		public SlopeShape ShapeReference { get; set; }

		public SlopeShape Shape
		{
			get
			{
				// Builds a new shape on every read, separate from ShapeReference.
				return new SingleSlopeShape(this, Welnevan.ParametricBlocks.ObjectParameter.Depth,mDepthDimension);
			}
		}

		[Welnevan.Serialization.Attributes.Skip]
		public Welnevan.ParametricBlocks.BuildingBlock BlockReference
		{
			get 
			{
				// Returns the first block of the chain, or null when the chain is empty.
				foreach(BuildingBlock b in Chain)
				{
					return b;
				}
				return null;
			}
		}

		

		public PB002(IViewContext pViewContext = null) : base(pViewContext)
		{
			mDepthDimension = new BlockDimension(this, 
				new PBlockDimentionCotationType(eBlockDimentionCotationType.L3Dale,1,3,eBlockDimentionCotationTypeParameter.Width_MR),
				new PBlockDimentionCotationType(eBlockDimentionCotationType.L3Toiture,6,4,eBlockDimentionCotationTypeParameter.Width_MR),
				
				new PBlockDimentionCotationType(eBlockDimentionCotationType.R3Toiture,8,12,eBlockDimentionCotationTypeParameter.Width_L),
				new PBlockDimentionCotationType(eBlockDimentionCotationType.R3Dale,4,15,eBlockDimentionCotationTypeParameter.Width_MR),
				new PBlockDimentionCotationType(eBlockDimentionCotationType.R3Dale,3,13,eBlockDimentionCotationTypeParameter.Width_ML),

				new PBlockDimentionCotationType(eBlockDimentionCotationType.L4Dale,1,3,eBlockDimentionCotationTypeParameter.Width_MR),
				new PBlockDimentionCotationType(eBlockDimentionCotationType.L4Toiture,7,4,eBlockDimentionCotationTypeParameter.Width_MR),

				new PBlockDimentionCotationType(eBlockDimentionCotationType.R4Toiture,10,16,eBlockDimentionCotationTypeParameter.Width_L),
				new PBlockDimentionCotationType(eBlockDimentionCotationType.R4Dale,5,19,eBlockDimentionCotationTypeParameter.Width_MR),
				new PBlockDimentionCotationType(eBlockDimentionCotationType.R4Dale,4,17,eBlockDimentionCotationTypeParameter.Width_ML)
				);
		}

		public eBlockDimentionCotationType getCotationSubType()
		{
			// Three segments map to the R3 sub-type; every other count, not only 4, falls through
			// to R4.
			switch (NoOfSegments)
			{
				case 3: return eBlockDimentionCotationType.R3Undefined;
				case 4:
				default:
					return eBlockDimentionCotationType.R4Undefined;
			}
		}

		/// <summary>
		/// Copies Depth into the displayed value, whereas InitDimensions copies it into the
		/// wireframe value.
		/// </summary>
		public void ReinterpretDimensions()
		{
			mDepthDimension.D = Depth;
		}

		public void InitDimensions()
		{
			mDepthDimension.W = Depth;
		}

		public void ComputeShapeFromW()
		{
			// Deltas are refreshed before the shape recomputes from W.
			mDepthDimension.UpdateDeltas();
			ShapeReference.ComputeShapeFromW();
		}

		public override void CreateDimensions()
		{
			mDimensions.Clear();
			// Dimensions are created only when the chain holds more than one block; otherwise the
			// list stays empty.
			if (Chain.BlockCount > 1)
			{
				// Depth runs along local y = -Depth from x = 0 to x = Depth, offset by Spacing
				// toward -y. The ridge and eave heights rise from z = 0 at x = Depth, at y = 0 and
				// y = -Depth respectively, offset toward +x.
				Vect2 verticalStart = Transform(new Vect2(0.0, -Depth));
				Vect2 verticalEnd = Transform(new Vect2(Depth, -Depth));
				mDimensions.Add(mDepthDimension.CreateDimension(new Vect3(verticalStart, 0.0), new Vect3(verticalEnd, 0.0), this.TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)), Welnevan.ParametricBlocks.ObjectParameter.Depth, this));

				Vect2 ridgeHeightCote = Transform(new Vect2(Depth, 0.0));
				verticalEnd = ridgeHeightCote;
				mDimensions.Add(ShapeReference.RidgeHeight.CreateDimension(new Vect3(ridgeHeightCote, 0.0), new Vect3(verticalEnd, RidgeHeight), this.TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0.0, 0.0)), Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight, this));

				Vect2 heightCote = Transform(new Vect2(Depth, -Depth));
				verticalEnd = heightCote;
				mDimensions.Add(ShapeReference.EveHeight.CreateDimension(new Vect3(heightCote, 0.0), new Vect3(verticalEnd, EveHeight), this.TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0.0,0.0)), Welnevan.ParametricBlocks.ObjectParameter.EveHeight, this));
			}
		}

		public override object GetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter paramType)
		{
			switch (paramType)
			{
				case Welnevan.ParametricBlocks.ObjectParameter.EveHeight: return ShapeReference.EveHeight.D;
				case Welnevan.ParametricBlocks.ObjectParameter.Depth: return mDepthDimension.D;
				case Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight:return ShapeReference.RidgeHeight.D;
				default: return base.GetDimensionValue(paramType);
			}
		}

		public override void SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter pParameter, object value)
		{
			switch (pParameter)
			{
				// A height edit recomputes from D and pushes both W heights, since the
				// recomputation sets the deltas of eave and ridge together.
				case Welnevan.ParametricBlocks.ObjectParameter.EveHeight:
					ShapeReference.EveHeight.D = (double)value;
					ShapeReference.ComputeShapeFromD();
					base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
					base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
					break;

				case Welnevan.ParametricBlocks.ObjectParameter.Depth:
					// Deltas are refreshed before the new D is set. The new depth W then goes to
					// the base block, the block and its shape reference are updated, and only
					// after that are the heights recomputed for the new depth.
					mDepthDimension.UpdateDeltas();
					mDepthDimension.D = (double)value;
					base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.Depth, mDepthDimension.W);
					BlockUpdater.Update(this);
					BlockUpdater.UpdateShapeReference(this);
					ShapeReference.ComputeShapeFromD();
					base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
					base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
					break;

				case Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight:
					ShapeReference.RidgeHeight.D = (double)value;
					ShapeReference.ComputeShapeFromD();
					base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.EveHeight, ShapeReference.EveHeight.W);
					base.SetDimensionValue(Welnevan.ParametricBlocks.ObjectParameter.RidgeHeight, ShapeReference.RidgeHeight.W);
					break;
				default:
					base.SetDimensionValue(pParameter, value);
					break;
			}
		}

		public Dictionary<ObjectParameter, BlockDimension> BlockDimensions
		{
			get
			{
				// A new dictionary is built on each read and holds only the depth dimension.
				Dictionary<ObjectParameter, BlockDimension> dic = new Dictionary<ObjectParameter, BlockDimension>();
				dic.Add(ObjectParameter.Depth,mDepthDimension);
				return dic;
			}
		}

		public bool GetTiranVariables(out double length, out double H1, out double H2)
		{
			// Always returns false, with all three outputs set to zero.
			length = 0.0;
			H1 = 0.0;
			H2 = 0.0;
			return false;
		}
	}
}
