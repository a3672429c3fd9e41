using System.Collections.Generic;

using Welnevan.Math.LinearAlgebra;
using Welnevan.Math.Geometry;

namespace VisualDrawing.Graphics
{
	/// <summary>
	/// General device to draw <see cref="VisualDrawingElement"/> visual elements.
	/// </summary>
	public abstract class VisualDrawingDevice
	{
		#region Methods

		/// <summary>
		/// Selects the resource, which will be used to graphically represent the element (line) to draw.
		/// </summary>
		/// <param name="pRsc">Graphics resource of the element to draw</param>
		/// <param name="pIsSelected">Specify <c>true</c>, if the element to draw is selected; otherwise <c>false</c></param>
		/// <param name="pHovering">Specify <c>true</c>, if the element to draw is under cursor; otherwise <c>false</c></param>
		/// <param name="pIsGrouped">Specify <c>true</c>, if the element to draw is grouped; otherwise <c>false</c></param>
		/// <param name="pIsNotSelectable">Specify <c>true</c>, if the element to draw is not selectable; otherwise <c>false</c></param>
		public abstract void SelectResource(VisualGraphicsResource pRsc, bool pIsSelected, bool pHovering, bool pIsGrouped, bool pIsNotSelectable);

		/// <summary>
		/// Selects the previous resource.
		/// </summary>
		public abstract void SelectPreviousResource();



		/// <summary>
		/// Projects a line segment starting at the specified point to the end point.
		/// </summary>
		/// <param name="pStart">Start of the line</param>
		/// <param name="pEnd">End of the line</param>
		public abstract void DrawLine(ref Vect2 pStart, ref Vect2 pEnd);


		/// <summary>
		/// Projects a polyline using specified points.
		/// </summary>
		/// <param name="vertices">Points of the polyline</param>
		public abstract void DrawLines(List<Vect2> vertices);

		/// <summary>
		/// Projects an arc using specified parameters.
		/// </summary>
		/// <param name="pXRad">X axis coordinate of radius</param>
		/// <param name="pYRad">Y axis coordinate of radius</param>
		/// <param name="pStartAngle">Start angle of the arc given in radians</param>
		/// <param name="pSweepAngle">Sweep angle of the arc given in radians</param>
		/// <param name="pCenter">Arc center point in world coordinate system</param>
		public abstract void DrawArc(double pXRad, double pYRad, double pStartAngle, double pSweepAngle, ref Vect2 pCenter);


        /// <summary>
        /// Projects an arc using specified parameters.
        /// </summary>
        /// <param name="pXRad">X axis coordinate of radius</param>
        /// <param name="pYRad">Y axis coordinate of radius</param>
        /// <param name="pStartAngle">Start angle of the arc given in radians</param>
        /// <param name="pSweepAngle">Sweep angle of the arc given in radians</param>
        /// <param name="pMatrix">Transformation matrix of the arc from arc's local coordinates system 
        /// to world coordinates system </param>
        public abstract void DrawArc(double pXRad, double pYRad, double pStartAngle, 
                                     double pSweepAngle, ref Matrix3x3 pMatrix);




		/// <summary>
		/// Projects a rectangle using specified bounding box.
		/// </summary>
		/// <param name="pAABB">Rectangle's bounding box</param>
		public abstract void DrawAABB(AABB2 pAABB);
			

		/// <summary>
		/// Fills a polygon using specified points.
		/// </summary>
		/// <param name="pVertices">Points of the polygon</param>
		public abstract void FillPoly(List<Vect2> pVertices);

		/// <summary>
		/// Fills a circle using specified parameters.
		/// </summary>
		/// <param name="pRad">Radius of the circle</param>
		/// <param name="pCenter">Circle center point in world coordinates system</param>
		public abstract void FillCircle(double pRad, ref Vect2 pCenter);

		/// <summary>
		/// Fills an ellipse using specified constraints.
		/// </summary>
		/// <param name="pXRad">X axis coordinate of radius</param>
		/// <param name="pYRad">Y axis coordinate of radius</param>
		/// <param name="pCenter">Ellipse center point in world coordinate system</param>
		public abstract void FillEllipse(double pXRad, double pYRad, ref Vect2 pCenter);

		/// <summary>
		/// Projects a text using specified parameters.
		/// </summary>
		/// <param name="pText">Text to draw</param>
		/// <param name="pMatrix">Transformation matrix of the text from local coordinates system to world coordinates system</param>
		/// <param name="pSizeMultiplier">Size multiplier of the displayed text that can be used to draw text with lower detail.</param>
		/// <param name="pRect">Target rectangle for the text. If the returned value has the width
		/// and the height equal to zero (i. e. it is an empty rectangle), method draws the text using the specified position 
		/// as a left upper point of the text; otherwise method draws the text in the specified rectangle without clipping.
		/// </param>
		public abstract void DrawText(string pText, ref Matrix3x3 pMatrix, double pSizeMultiplier, Welnevan.Math.Geometry.Rectangle pRect);

		/// <summary>
		/// Measures the size of the smallest rectangle that encloses projected text using the specified font property.
		/// </summary>
		/// <param name="pStr">Text to measure</param>
		/// <param name="pFont">Font to measure the text using specified scale</param>
		/// <returns>Size of the smallest rectangle that can encloses projected text</returns>
		public abstract Vect2 MeasureText(string pStr, VisualFont pFont);
		#endregion



		#region Members

		/// <summary>
		/// Width of the device in pixels.
		/// </summary>
		protected int mWidth;

		/// <summary>
		/// Height of the device in pixels.
		/// </summary>
		protected int mHeight;

		/// <summary>
		/// Indicates whether the device has a viewport or not.
		/// </summary>
		protected bool mHasViewPort;

		/// <summary>
		/// Indicates whether the viewport is valid or not.
		/// </summary>
		protected bool mIsViewPortValid;

		/// <summary>
		/// Current view port.
		/// </summary>
		protected AABB2 mViewPort;
		#endregion



		#region Properties

		/// <summary>
		/// Gets transformation matrix from virtual (logical) coordinates system to device cordinates system.
		/// </summary>
		public abstract Matrix3x3 TransformToDevice { get; }

		/// <summary>
		/// Gets transformation matrix from device cordinates system to virtual (logical) coordinates system.
		/// </summary>
		public abstract Matrix3x3 TransformToWorld { get; }

		/// <summary>
		/// Indicates whether the device has a viewport or not.
		/// </summary>
		public bool HasViewPort { get { return mHasViewPort; } }

		/// <summary>
		/// Gets current view port.
		/// </summary>
		public AABB2 ViewPort
		{
			get
			{
                // The viewport is computed lazily and cached until InvalidateViewPort is called.
                if (!mIsViewPortValid)
                {
                    // Maps the device rectangle from (0, 0) to (width, height) into world
                    // coordinates. Example: a 800 by 600 device with an identity transform gives a
                    // box from (0, 0) to (800, 600).
                    mViewPort = TransformToWorld.HomogeneTransform(new AABB2(Vect2.Zero, new Vect2(mWidth, mHeight)));
                    mIsViewPortValid = true;
                }
                return mViewPort;
			}
		}
		#endregion



		#region Constructors

		/// <summary>
		/// Constructs instance of <see cref="VisualDrawingDevice"/> class without viewport.
		/// </summary>
		protected VisualDrawingDevice()
		{
            // The width and height stay zero, so reading ViewPort gives the world image of a
            // single point at the device origin.
            mHasViewPort = false;
		}

		/// <summary>
		/// Constructs instance of <see cref="VisualDrawingDevice"/> class with a specified width and height of the viewport.
		/// </summary>
		/// <param name="width">Width of the viewport</param>
		/// <param name="height">Height of the viewport</param>
		protected VisualDrawingDevice(int width, int height)
		{
            mHasViewPort = true;
            mWidth = width;
			mHeight = height;
		}
		#endregion



		#region Methods

		/// <summary>
		/// Invalidates viewport
		/// </summary>
		public void InvalidateViewPort()
		{
            // Call this after the device size or transform changes, otherwise ViewPort returns the
            // old cached box.
            mIsViewPortValid = false;
		}

		/// <summary>
		/// Selects the resource, which will be used to graphically represent the element (line) to draw.
		/// This function does not change states of resource.
		/// </summary>
		/// <param name="pRsc">Graphics resource of the element to draw</param>
		public void SelectResource(VisualGraphicsResource pRsc)
		{
			// Equivalent to the default state: not selected, not hovering, not grouped and
			// selectable.
			SelectResource(pRsc, false, false, false, false);
		}



		/// <summary>
		/// Projects line segment starting at the specified point to the end point.
		/// </summary>
		/// <param name="pStart">Start of the line</param>
		/// <param name="pEnd">End of the line</param>
		public void DrawLine(Vect2 pStart, Vect2 pEnd)
		{
			// The parameters are local copies, so the by-ref overload cannot change the caller's
			// points.
			DrawLine(ref pStart, ref pEnd);
		}



		/// <summary>
		/// Projects a text at the specified position in defined size multiplier.
		/// </summary>
		/// <param name="pText">Text to draw</param>
		/// <param name="pMatrix">Transformation matrix of a text from local coordinates system to world coordinates system</param>
		/// <param name="pSizeMultiplier">Size multiplier of the displayed text that can be used to draw text with lower detail.</param>
		public void DrawText(string pText, ref Matrix3x3 pMatrix, double pSizeMultiplier)
		{
			// An empty rectangle makes the text be drawn from the transformed position instead of
			// inside a box.
			DrawText(pText, ref pMatrix, pSizeMultiplier, new Rectangle());
		}
		#endregion
	}
}
