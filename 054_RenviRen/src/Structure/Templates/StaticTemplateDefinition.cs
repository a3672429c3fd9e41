/*
 * Defines a rectangular template split into a grid. The outline is centred on x = 0, runs from 0
 * to Height on the second axis, and is divided by VerticalCount - 1 vertical and HorizontalCount -
 * 1 horizontal lines. While the outline is calculated, Width and Height follow the counts at one
 * bar width per cell and their setters throw; switching calculation off lets them be set by hand.
 */
using System;
using Welnevan.GridManager;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using RenviRen.Structure.GridManager;

namespace RenviRen.Structure.Templates
{
    public class StaticTemplateDefinition : CurvedTemplateDefinition
    {
        /// <summary>
        /// Cell size of the calculated outline; with the default counts of 5 vertical and 4
        /// horizontal it gives 5000 by 4000.
        /// </summary>
        private const int BarWidth = 1000;
     
        private int mWidth;
        private int mHeight;
        private int mHorizontalCount = 4;
        private int mVerticalCount = 5;
        /// <summary>
        /// While true, Width and Height are derived from the counts and cannot be set directly.
        /// </summary>
        private bool mIsOutlineCalculated = true;
       
        #region Protected Stuff

        protected StaticTemplateDefinition()
        {

        }
        
        #endregion

		public StaticTemplateDefinition(RenviRenCurvedGridObjectFactory gridObjectFactory) : base(gridObjectFactory) {
			if (mIsOutlineCalculated) {
				CalculateOutlineDimensions();
			}
		}
		
        public int Width
        {
            get { return mWidth; }
            set {
            	if (mIsOutlineCalculated)
            		throw new Exception("Trying to modify calculated outline dimension!");
            		
            	mWidth = value;
            }
        }

        public int Height
        {
            get { return mHeight; }
            set
            {
                if (mIsOutlineCalculated)
                    throw new Exception("Trying to modify calculated outline dimension!");
                mHeight = value;
            }
        }

        public int HorizontalCount
        {
            get { return mHorizontalCount; }
            // Recalculates the outline only in calculated mode; otherwise Width stays the same and
            // the cells become narrower or wider.
            set {
            	mHorizontalCount = value;
            	if (mIsOutlineCalculated) {
            		CalculateOutlineDimensions();
            	}
            }
        }
       
        public int VerticalCount
        {
            get { return mVerticalCount; }
            set {
            	mVerticalCount = value;
            	if (mIsOutlineCalculated) {
            		CalculateOutlineDimensions();
            	}
            }
        }
        
        public bool IsOutlineCalculated
        {
            get { return mIsOutlineCalculated; }
        }
        
        /// <summary>
        /// Turning calculation on overwrites any hand-set Width and Height; turning it off keeps
        /// the current values.
        /// </summary>
        public void SetOutlineCalculated(bool value)
        {
            mIsOutlineCalculated = value;
            if (mIsOutlineCalculated) {
            	CalculateOutlineDimensions();
            }
        }

        private void CalculateOutlineDimensions()
        {
            // VerticalCount sets the width and HorizontalCount the height, e.g. counts 5 and 4
            // give 5000 by 4000.
            mWidth = mVerticalCount*BarWidth;
            mHeight = mHorizontalCount*BarWidth;
        }
        
 
        protected internal override RenviRenCurvedGpGroup Create2D()
        {
			var group=new RenviRenCurvedGpGroup(GridObjectFactory);
			
			//add outline polygon
			int halfWidth = mWidth / 2;
			
			// halfWidth comes from integer division, so an odd Width such as 5001 gives an outline
			// from -2500 to 2500.
			var vertices = new [] {
				new Vect2(-halfWidth, 0),
				new Vect2(halfWidth, 0),
				new Vect2(halfWidth, mHeight),
				new Vect2(-halfWidth, mHeight),
			};
			
			GridPolygon gp = group.AddGridPolygon(vertices);
	
	        // Cell sizes are computed as double so uneven divisions are kept. For Width 5000 and
	        // VerticalCount 5, xg is 1000 and vertical lines fall at -1500, -500, 500 and 1500.
	        double xg = (double)mWidth / mVerticalCount;
            double zg = (double)mHeight / mHorizontalCount;

            // The inner lines are added inside one group operation.
            group.BeginOperation();
            for (int i = 1; i < mVerticalCount; i++)
	            AddVLine(gp, i * xg - halfWidth);
            for (int i = 1; i < mHorizontalCount; i++)
                AddHLine(gp, i * zg);
            group.EndOperation();
            return group;
        }
    }
}
