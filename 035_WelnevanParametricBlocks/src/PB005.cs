using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework ;
using Welnevan.Wireframe;
using Welnevan.Math.LinearAlgebra;
using System.Xml;
using Welnevan.Utils;
using Welnevan.Serialization ;

namespace Welnevan.ParametricBlocks
{
    /// <summary>
    /// Small building division, geometrically trapezoid. (front view).
    /// The side-view is a linshaped polygon. 
    /// The fase-face should appear to the left side;
    /// The back-face to the right side.
    /// The trapezoid top is cut by a second parameter: 'cutPosition'
    /// causing the 2-sloped roof.
    /// </summary>
    public class PB005 : BuildingBlock
    {

        #region fields and properties

        /// <summary>
        /// The horizontal width of this building block.
        /// </summary>
        private double mWidth = 4000;
        public double Width
        {
            get { return mWidth; }
            set { mWidth = value; }
        }
        /// <summary>
        /// The horizontal depth of this building block.
        /// </summary>
        private double mDepth = 3000;
        public double Depth
        {
            get { return mDepth; }
            set { mDepth = value; }
        }
        /// <summary>
        /// The position of the roof-cut.
        /// This refers to the back top-corner of the left side
        /// of trapezoid.
        /// </summary>
        private double mCutPosition = 2000;
        public double CutPositon
        {
            get { return mCutPosition; }
            set { mCutPosition = value; }
        }
        /// <summary>
        /// The width of the roof-cut
        /// </summary>
        private double mCupWidth = 1000;
        public double CutWidth
        {
            get { return mCupWidth; }
            set { mCupWidth = value; }
        }
        /// <summary>
        /// The depth of the roof-ecut wrt fase
        /// </summary>
        private double mCutDepth1 = -500;
        public double CutDepth1
        {
            get { return mCutDepth1; }
            set { mCutDepth1 = value; }
        }
        /// <summary>
        /// The depth of the roof-cut wrt back;
        /// </summary>
        private double mCutDepth2 = 500;
        public double CutDepth2
        {
            get { return mCutDepth2; }
            set { mCutDepth2 = value; }
        }

        public override bool ShowChainBBDimensionsIfThisIsTheOnlyBlockInTheChain
        {
            get { return false;  }
        }

        #endregion

        #region cutposition-constraints

        // The left edge of the cut is limited at a minimal distance from the trapezoid-left side.
        // Whatever the cutwidth is.
        public readonly double cutPositionMinVal = 300; 
        // The total cutx should always remain at least this value away form
        // the left side.
        public readonly double cutWidthMinVal = 300;
        // The depth of the cut on the side of the back-face
        public readonly double cutDepth2MaxVal = 10000;
        // The depth of the cut on the side of the front-face
        public readonly double cutDepth1MaxVal = 10000;
        // The cut-depth may not become too small (around 0).
        // |cutDepth1| and |cutDepth2| are both not allowed to run between
        // +-cutLimitAroundZero. 
        public readonly double cutLimitAroundZero = 200; // not 0, because the OU-getMin methods will mess things up

        #endregion

        #region constructors

        public PB005(IViewContext pViewContext = null)
            : base(pViewContext)
        {
            // creating the two connection-faces
            Face01 pConnectionFace1 = new Face01(0, new Vect2(-1, 0), ConnectionSide.Left, this);
            Face01 pConnectionFace2 = new Face01(1, new Vect2(1, 0), ConnectionSide.Right, this);
            
			
			// Note: parameters in trapezoid are named to seem like rectangle.
            pConnectionFace1.RidgeHeight = RidgeHeight;
            pConnectionFace1.EveHeight = EveHeight;		
            pConnectionFace1.Width = Depth;

            double faceSlope = (RidgeHeight - EveHeight) / Depth;

            double pConnectionFace2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight ;

            pConnectionFace2.RidgeHeight = pConnectionFace2RidgeHeight ;
            pConnectionFace2.EveHeight = EveHeight;
            pConnectionFace2.Width = Depth + CutDepth1 + CutDepth2;

            AddConnectionFace(pConnectionFace1, new OffsetCalculator(LeftTrapezoidFaceOrigo));
            AddConnectionFace(pConnectionFace2, new OffsetCalculator(RightTrapezoidFaceOrigo));
        }
        #endregion

        #region serialization

        protected override void AfterFullDeserializationImpl(DeserializationContext deserializationContext)
        {
            base.AfterFullDeserializationImpl(deserializationContext);

            mOffsetCalculators.Clear();
            mOffsetCalculators.Add(mConnectionFaces[0], new OffsetCalculator(LeftTrapezoidFaceOrigo));
            mOffsetCalculators.Add(mConnectionFaces[1], new OffsetCalculator(RightTrapezoidFaceOrigo));
        }

        
        // writing own properties
        public override XmlNode Serialize(XmlDocument pDocument)
		{
			XmlNode elem = base.Serialize(pDocument);

			XmlHelper.AddAttribute(elem, "width", this.mWidth);
			XmlHelper.AddAttribute(elem, "depth", this.mDepth);
			XmlHelper.AddAttribute(elem, "eveHeight", this.mEveHeight);
			XmlHelper.AddAttribute(elem, "ridgeHeight", this.mRidgeHeight);
			XmlHelper.AddAttribute(elem, "cutPosition", this.mCutPosition);
			XmlHelper.AddAttribute(elem, "cupWidth", this.mCupWidth);
			XmlHelper.AddAttribute(elem, "cutDepth1", this.mCutDepth1);
			XmlHelper.AddAttribute(elem, "cutDepth2", this.mCutDepth2);

			return elem;
		}
		
		// reading own properties. 
		public override void Deserialize(XmlNode pNode)
		{
			base.Deserialize(pNode);

			this.mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
			this.mDepth = XmlHelper.GetDoubleAttribute(pNode, "depth");
			this.mEveHeight =  XmlHelper.GetDoubleAttribute(pNode, "eveHeight");
			this.mRidgeHeight =  XmlHelper.GetDoubleAttribute(pNode, "ridgeHeight");
			this.mCutPosition = XmlHelper.GetDoubleAttribute(pNode, "cutPosition");
			this.mCupWidth =  XmlHelper.GetDoubleAttribute(pNode, "cupWidth");
			this.mCutDepth1 = XmlHelper.GetDoubleAttribute(pNode, "cutDepth1");
			this.mCutDepth2 =  XmlHelper.GetDoubleAttribute(pNode, "cutDepth2");
		}
		
        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);
			
			PB005 b = (PB005) pObject;
			
			this.mWidth = b.mWidth;
            this.mDepth = b.mDepth;
            this.mEveHeight = b.mEveHeight;
            this.mRidgeHeight = b.mRidgeHeight;
            this.mCutPosition = b.mCutPosition;
            this.mCupWidth = b.mCupWidth;
            this.mCutDepth1 = b.mCutDepth1;
            this.mCutDepth2 = b.mCutDepth2;		
        }


        public override ParametricObject ShallowCopy()
        {
            
            PB005 copy = new PB005(this.ViewContext);
            copy.ShallowSet(this);

            return copy;
        }

        #endregion

        #region blockfunctions

        // Offset-calculator;
        // Offsets the complete pb, such that the given
        // left connection-face will be at the (0,0,0);
          public Vect3 LeftTrapezoidFaceOrigo()
          {
              return this.Transform(new Vect3(-CutPositon,-Depth/2,0));
          }
        // Offset-calculator;
        // Offsets the complete trapezoid pb, such that the
        // transformed right connection-face will be correctly positionedWRT the 
        // left trapezoid.
          public Vect3 RightTrapezoidFaceOrigo()
          {
              return this.Transform(new Vect3(Width - CutPositon, (CutDepth1 + CutDepth2 - Depth) / 2, 0));
          }

        // adapts the params, that have been changed by the adjecant connection
        // this method is therefore not implemented at the building block,
        // but at the connection-face.
        protected override void UpdateParametersImpl(ConnectionFace pConnectionFace)
          {

              // Parameters that are driving:
              // Depth:        left side
              // RidgeHeight:  """
              // EveHeight:    both sides
              // 
              // These parameters should be adapted:
              // Depth:        second side (derived)
              // RidgeHeight:  second side (derived)

              Face01 fcUpdater = pConnectionFace as Face01;
              if (fcUpdater != null)
              {
                  // Setting the right parameters

                  if (fcUpdater.ConnectionSide == ConnectionSide.Left)
                  {
                      // bb-depth
                      Depth = fcUpdater.Width;

                      // bb-ridgeheight
                      RidgeHeight = fcUpdater.RidgeHeight;
                  }
                  else
                  {
                      // bb-depth
                      Depth = fcUpdater.Width - CutDepth1 - CutDepth2;

                      // bb-ridgeheight
                      RidgeHeight = fcUpdater.RidgeHeight + (fcUpdater.RidgeHeight - fcUpdater.EveHeight) / fcUpdater.Width * (Depth - fcUpdater.Width);
                  }

                  // bb-eveheight
                  EveHeight = fcUpdater.EveHeight;

                  // bb-totalheight
                  TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;


                  // Setting the right params of all connection faces
                  // (not just this and the calling connection-face)
                  foreach (Face01 face in ConnectionFaces)
                  {
                      face.SynchronizeParameters(fcUpdater);

                      if (face.ConnectionSide == ConnectionSide.Left)
                      {
                          face.UpdateParameters(ObjectParameter.Depth, Depth);
                          face.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                      }
                      else
                      {
                          face.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth1 + CutDepth2);

                          double faceSlope = (RidgeHeight - EveHeight) / Depth;

                          double pConnectionFace2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight;

                          face.UpdateParameters(ObjectParameter.RidgeHeight, pConnectionFace2RidgeHeight);
                      }
                  }

                  // In this method is the reader responsible for the fact that
                  // our own params together are within a valid range
              }
          }

        // responsible for the updating and checking the new params
        protected override BuildingBlock UpdateCheckedParametersImpl(ConnectionFace pConnectionFace)
        {
            BuildingBlock auxiliaryInvalidBB = null;

            Face01 fcUpdater = pConnectionFace as Face01;

            // Parameters that are driving:
            // Depth:        left side
            // RidgeHeight:  """
            // EveHeight:    both sides
            // 
            // These parameters should be adapted:
            // Depth:        second side (derived)
            // RidgeHeight:  second side (derived)

            if (fcUpdater != null)
            {
                // Setting the right parameters

                if (fcUpdater.ConnectionSide == ConnectionSide.Left)
                {
                    // First trying to change the driven parameters
                    // depth

                    if (fcUpdater.Width > (double)GetMaxValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMaxValue(ObjectParameter.Depth);
                        auxiliaryInvalidBB = this;
                    }
                    else if (fcUpdater.Width < (double)GetMinValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                        auxiliaryInvalidBB = this;
                    }
                    else
                    {
                        Depth = fcUpdater.Width;
                    }

                    // ridge height
                    if (fcUpdater.RidgeHeight > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                        auxiliaryInvalidBB = this;
                    }
                    else if (fcUpdater.RidgeHeight < (double)GetMinValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                        auxiliaryInvalidBB = this;
                    }
                    else
                    {
                        RidgeHeight = fcUpdater.RidgeHeight;
                    }
                }
                else
                {
                    // bb - depth
                    if (fcUpdater.Width - CutDepth1 - CutDepth2 > (double)GetMaxValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMaxValue(ObjectParameter.Depth);
                        auxiliaryInvalidBB = this;
                    }
                    else if (fcUpdater.Width - CutDepth1 - CutDepth2 < (double)GetMinValue(ObjectParameter.Depth))
                    {
                        Depth = (double)GetMinValue(ObjectParameter.Depth);
                        auxiliaryInvalidBB = this;
                    }
                    else
                    {
                        Depth = fcUpdater.Width - CutDepth1 - CutDepth2;

                    }

                    // bb-ridgeheight
                    if (fcUpdater.RidgeHeight + (fcUpdater.RidgeHeight - fcUpdater.EveHeight) / fcUpdater.Width * (Depth - fcUpdater.Width) > (double)GetMaxValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMaxValue(ObjectParameter.RidgeHeight);
                        auxiliaryInvalidBB = this;
                    }
                    else if (fcUpdater.RidgeHeight + (fcUpdater.RidgeHeight - fcUpdater.EveHeight) / fcUpdater.Width * (Depth - fcUpdater.Width) < (double)GetMinValue(ObjectParameter.RidgeHeight))
                    {
                        RidgeHeight = (double)GetMinValue(ObjectParameter.RidgeHeight);
                        auxiliaryInvalidBB = this;
                    }
                    else
                    {
                        RidgeHeight = fcUpdater.RidgeHeight + (fcUpdater.RidgeHeight - fcUpdater.EveHeight) / fcUpdater.Width * (Depth - fcUpdater.Width);
                    }

                }
                // Evehei
                if (fcUpdater.EveHeight > (double)GetMaxValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMaxValue(ObjectParameter.EveHeight);
                    auxiliaryInvalidBB = this;
                }
                else if (fcUpdater.EveHeight < (double)GetMinValue(ObjectParameter.EveHeight))
                {
                    EveHeight = (double)GetMinValue(ObjectParameter.EveHeight);
                    auxiliaryInvalidBB = this;
                }
                else
                {
                    EveHeight = fcUpdater.EveHeight;

                }

                // bb-totalheight
                TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;


                // valid param change
                if (auxiliaryInvalidBB == null)
                {
                    foreach (Face01 face in ConnectionFaces)
                    {
                        face.SynchronizeParameters(fcUpdater);

                        if (face.ConnectionSide == ConnectionSide.Left)
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth);
                            face.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                        }
                        else
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth1 + CutDepth2);

                            double faceSlope = (RidgeHeight - EveHeight) / Depth;

                            double pConnectionFace2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, pConnectionFace2RidgeHeight);
                        }
                    }
                }
                else
                {
                    // adjusting to the min or maximum 
                    foreach (Face01 face in mConnectionFaces)
                    {
                        if (face.ConnectionSide == ConnectionSide.Left)
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth);
                            face.UpdateParameters(ObjectParameter.RidgeHeight, RidgeHeight);
                            face.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                            
                        }
                        else
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth1 + CutDepth2);

                            double faceSlope = (RidgeHeight - EveHeight) / Depth;

                            double pConnectionFace2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, pConnectionFace2RidgeHeight);
                            face.UpdateParameters(ObjectParameter.EveHeight, EveHeight);
                        }
                    }
                }

            }

            return auxiliaryInvalidBB;

        }


        #endregion

        #region method GetMaxValue

        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth: 
                    return BuildingBlockConfiguration.Instance.MinimumDepth;
                case ObjectParameter.Width: 
                    return this.mCutPosition + this.mCupWidth + this.cutWidthMinVal;
                case ObjectParameter.EveHeight: 
                    return BuildingBlockConfiguration.Instance.MinimumEveHeight;
                case ObjectParameter.RidgeHeight: 
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
                case ObjectParameter.TotalHeight: 
                    return System.Math.Max(BuildingBlockConfiguration.Instance.MinimumRidgeHeight, EveHeight + RidgeEveMinimumDifference);
                case ObjectParameter.CutPosition:
                    return this.cutPositionMinVal;
                case ObjectParameter.CutWidth:
                    return this.cutWidthMinVal;
                case ObjectParameter.CutDepth1:
                    return -(this.mDepth - 300);
                case ObjectParameter.CutDepth2:
                    return -(this.mDepth + this.CutDepth1 - 300);
            }
            return null;
        }

        public override object GetAbsoluteMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.CutDepth1:
                    return -(BuildingBlockConfiguration.Instance.MaximumDepth - 300);
                case ObjectParameter.CutDepth2:
                    return -(2 * BuildingBlockConfiguration.Instance.MaximumDepth - 300);
            }
            return this.GetMinValue(paramType);
        }


        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Depth:
                    return BuildingBlockConfiguration.Instance.MaximumDepth;
                case ObjectParameter.Width:
                    return BuildingBlockConfiguration.Instance.MaximumWidth;
                case ObjectParameter.EveHeight:
                    return System.Math.Min(BuildingBlockConfiguration.Instance.MaximumEveHeight, RidgeHeight - RidgeEveMinimumDifference);
                case ObjectParameter.RidgeHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                case ObjectParameter.TotalHeight:
                    return BuildingBlockConfiguration.Instance.MaximumRidgeHeight;
                
                // Parameters specific for the block:
                case ObjectParameter.CutPosition:
                    return this.mWidth - this.mCupWidth - 300;
                case ObjectParameter.CutWidth:
                    return this.mWidth - this.mCutPosition - 300;
                case ObjectParameter.CutDepth1:
                    return this.mDepth - 300;
                case ObjectParameter.CutDepth2:
                    return this.mDepth + this.CutDepth1 - 300;
            }
            return null ;
        }
        public override object GetAbsoluteMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.CutDepth1:
                    return BuildingBlockConfiguration.Instance.MaximumDepth - 300;
                case ObjectParameter.CutDepth2:
                    return 2 * BuildingBlockConfiguration.Instance.MaximumDepth - 300;
            }
            return this.GetMaxValue(paramType);
        }
        #endregion

        #region method GetInvParameterRangeArndZero

        public override double GetInvalidParameterRangeAroundZero(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.CutDepth1:
                case ObjectParameter.CutDepth2:
                    return cutLimitAroundZero;
            }
            return 0;
        }
        #endregion

        #region method GetParameter (single)

        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return this.mWidth;
                case ObjectParameter.Depth:
                    return this.mDepth;
                case ObjectParameter.CutDepth1:
                    return System.Math.Abs(this.mCutDepth1); // since left-cut is never displayed as negative value
                case ObjectParameter.CutDepth2:
                    return System.Math.Abs(this.mCutDepth2);
                case ObjectParameter.CutPosition:
                    return this.mCutPosition;
                case ObjectParameter.CutWidth:
                    return this.CutWidth;
            }
            return base.GetParameter(paramType);
        }
        #endregion

        #region method GetParameters (all)

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> pParamList = new Dictionary<ObjectParameter, object>
            {
                {ObjectParameter.Width, Width},
                {ObjectParameter.Depth, Depth},
                {ObjectParameter.RidgeHeight, RidgeHeight},
                {ObjectParameter.EveHeight, EveHeight},
                {ObjectParameter.CutPosition, CutPositon},
                {ObjectParameter.CutWidth, System.Math.Abs(CutWidth)},
                {ObjectParameter.CutDepth1, System.Math.Abs (CutDepth1)},
                {ObjectParameter.CutDepth2, CutDepth2},
                {ObjectParameter.TotalHeight, TotalHeight}
            };
            return pParamList;
        }
        #endregion

        #region set all parameters

        protected override void SetParameterImpl(ObjectParameter param, object value)
        {
            switch (param)
            {
                case ObjectParameter.Width:
                    Width = (double)value;
                    break;
                case ObjectParameter.Depth:
                    Depth = (double)value;

                    //update the second connection ridgeheight
                    foreach (Face01 face in ConnectionFaces)
                    {
                        if (face.ConnectionSide == ConnectionSide.Left)
                            face.UpdateParameters(ObjectParameter.Depth, Depth);
                        else
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth1 + CutDepth2);

                            double faceSlope = (RidgeHeight - EveHeight) / Depth;

                            double pConnectionFace2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, pConnectionFace2RidgeHeight);
                        }

                    }
                    break;
                case ObjectParameter.RidgeHeight:
                    RidgeHeight = (double)value;
                    TotalHeight = RidgeHeight + GlobalOffsetHeightSerie;

                    //update the second connection ridgeheight
                    foreach (ConnectionFace face in ConnectionFaces)
                    {
                        if (face.ConnectionSide == ConnectionSide.Left)
                            face.UpdateParameters(param, (double)value);
                        else
                        {
                            double faceSlope = (RidgeHeight - EveHeight) / Depth;

                            double pConnectionFace2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, pConnectionFace2RidgeHeight);
                        }

                    }
                    break;
                case ObjectParameter.EveHeight:
                    EveHeight = (double)value;
                    foreach (ConnectionFace face in ConnectionFaces)
                    {
                        face.UpdateParameters(param, (double)value);
                        if (face.ConnectionSide == ConnectionSide.Right)
                            face.UpdateParameters(ObjectParameter.RidgeHeight, (Depth + CutDepth1 + CutDepth2) * ((RidgeHeight - EveHeight) / Depth) + EveHeight);
                    }
                    break;
                case ObjectParameter.CutWidth:
                    CutWidth = (double)value;
                    break;
                case ObjectParameter.CutPosition:
                    CutPositon = (double)value;
                    break;

                case ObjectParameter.CutDepth1:
                    CutDepth1 = (double)value * System.Math.Sign(CutDepth1);
                    foreach (ConnectionFace face in ConnectionFaces)
                        if (face.ConnectionSide == ConnectionSide.Right)
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth1 + CutDepth2);
                            face.UpdateParameters(ObjectParameter.RidgeHeight, (Depth + CutDepth1 + CutDepth2) * ((RidgeHeight - EveHeight) / Depth) + EveHeight);
                        }

                    break;
                case ObjectParameter.CutDepth2:
                    CutDepth2 = (double)value * System.Math.Sign(CutDepth2);

                    //update the second connection depth
                    foreach (ConnectionFace face in ConnectionFaces)
                    {
                        if (face.ConnectionSide == ConnectionSide.Right)
                        {
                            face.UpdateParameters(ObjectParameter.Depth, Depth + CutDepth1 + CutDepth2);

                            double faceSlope = (RidgeHeight - EveHeight) / Depth;

                            double pConnectionFace2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight;

                            face.UpdateParameters(ObjectParameter.RidgeHeight, pConnectionFace2RidgeHeight);
                            
                        }
                    }
                    break;
                case ObjectParameter.Height: break;
                case ObjectParameter.Length: break;
                case ObjectParameter.Radius: break;
                case ObjectParameter.CutDepth: break;
            }
        }

        #endregion method set all parameters

        #region wireframes

        protected override void GenerateVerticesImpl()
        {
            mActVertices = new List<Vect2>
            {
                Transform(new Vect2(-CutPositon,0)),                  // 0 bottom fase             // 0
                Transform(new Vect2(-CutPositon,-Depth)),             // 1 top fase                   // 1
                Transform(new Vect2((Width-CutPositon), -Depth)),       // 2 top back                   // 2
                Transform(new Vect2((Width-CutPositon), (CutDepth1 + CutDepth2))),  // 3 back flat start      // 3
                Transform(new Vect2(CutWidth, (CutDepth1 + CutDepth2))),    // 4 back flat end               // 4
                Transform(new Vect2(CutWidth, CutDepth1)),                  // 5 flat2fase start            // 5
                Transform(new Vect2(0,CutDepth1)),                          // 6 flat2fase end              // 6
                Transform(new Vect2(0,0)),                             // 7 if (cut1 > 0)           // 7
            };
        }
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> pVertices = new List<WireframeVertex>();

            wireframe.BeginOperation(group);

            EnsureVerticesGenerated();

            foreach (Vect2 vertex in mActVertices)
            {
                WireframeVertex pVertex = wireframe.AddVertex(new Vect3(vertex.x, vertex.y, 0), null);
                pVertices.Add(pVertex);
            }



            double faceSlope = (RidgeHeight - EveHeight) / Depth;

            double pConnectionFace2RidgeHeight = (Depth + CutDepth1) * faceSlope + EveHeight;

           double pConnection2RidgeHeight = (Depth + CutDepth1 + CutDepth2) * faceSlope + EveHeight;

            for (int i = 0; i < mActVertices.Count; i++)
            {
                WireframeVertex pVertex;
                if (i == 0 || i == 7)
                {
                    pVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, RidgeHeight), null);
                }
                else if (i == 1 || i == 2) 
                {
                    pVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, EveHeight), null);
                }
                else if (i == 5 || i == 6)
                {
                    pVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, pConnectionFace2RidgeHeight), null);
                }
                else pVertex = wireframe.AddVertex(new Vect3(mActVertices[i].x, mActVertices[i].y, pConnection2RidgeHeight), null);

                pVertices.Add(pVertex);
            }

            #region edges

            // get the proper connections
            Connection pConnection01 = base.GetConnection(mConnectionFaces[0]);
            Connection pConnection02 = base.GetConnection(mConnectionFaces[1]);


            //// the first face
            //////////////////////////////////////////////////////////////////
            // the bottom of level 0
            AddEdge(pVertices[0], pVertices[1], ConnectionFaceEdgeType.GroundEdge, pConnection01, wireframe);

            // the top of level 0
            AddEdge(pVertices[1], pVertices[2], ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 2nd face

            // the bottom of level 0
            AddEdge(pVertices[2], pVertices[3], ConnectionFaceEdgeType.GroundEdge, pConnection02, wireframe);

            // 1st edge of cutted trapezoid
            AddEdge(pVertices[3], pVertices[4],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 2nd edge of cutted trapezoid
            AddEdge(pVertices[4], pVertices[5],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 3d edge of cutted trapezoid
            AddEdge(pVertices[5], pVertices[6],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 4th edge of cutted trapezoid
            AddEdge(pVertices[6], pVertices[7],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // cutted-trapezoid's left edge
            AddEdge(pVertices[7], pVertices[0],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // Lines around level 1 (building's roof)
            //////////////////////////////////////////////////////////////////
            AddEdge(pVertices[8], pVertices[9],
                                       ConnectionFaceEdgeType.RoofEdge, pConnection01, wireframe);
            AddEdge(pVertices[9], pVertices[10],
                            ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);
            AddEdge(pVertices[10], pVertices[11],
                            ConnectionFaceEdgeType.RoofEdge, pConnection02, wireframe);

            // 2nd face

            AddEdge(pVertices[11], pVertices[12],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 1st edge of cutted trapezoid
            AddEdge(pVertices[12], pVertices[13],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 2nd edge of cutted trapezoid
            AddEdge(pVertices[13], pVertices[14],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 3d edge of cutted trapezoid
            AddEdge(pVertices[14], pVertices[15],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // 4th edge of cutted trapezoid
            AddEdge(pVertices[15], pVertices[8],
                                       ConnectionFaceEdgeType.NotConnectionFaceEdge, null, wireframe);

            // Lines between levels
            ///////////////////////////////////////////////////////////////
            AddEdge(pVertices[0], pVertices[8],
                            ConnectionFaceEdgeType.BackEdge, pConnection01, wireframe);

            AddEdge(pVertices[1], pVertices[9],
                                       ConnectionFaceEdgeType.WallEdge, pConnection01, wireframe);


            AddEdge(pVertices[2], pVertices[10],
                                       ConnectionFaceEdgeType.WallEdge, pConnection02, wireframe);

            AddEdge(pVertices[3], pVertices[11],
                                       ConnectionFaceEdgeType.BackEdge, pConnection02, wireframe);

            // 2nd face
            var edge = AddEdge(pVertices[4], pVertices[12], wireframe);
            wireframe.HideEdge(edge, true);

            // 1st edge of cutted trapezoid
            edge = AddEdge(pVertices[5], pVertices[13], wireframe);
            wireframe.HideEdge(edge, true);

            // 2nd edge of cutted trapezoid
            edge = AddEdge(pVertices[6], pVertices[14], wireframe);
            wireframe.HideEdge(edge, true);

            // 4th edge of cutted trapezoid
            edge = AddEdge(pVertices[7], pVertices[15], wireframe);
            wireframe.HideEdge(edge, true);

            #endregion edges

            #region Faces
            // The faces
            ///////////////////////////////////////////
            //
            // note: clockwise ordering in creating faces!

            // check if the face is beneath a block. If so, then ignore that face 
            if (mConnectionFaces[0].ConnectedBuildingBlock == null)
                CreateFace(wireframe, pVertices, new int[] { 0, 1, 9, 8 } );
            CreateFace(wireframe, pVertices, new int[] { 1, 2, 10, 9 } );
            if (mConnectionFaces[1].ConnectedBuildingBlock == null)
                CreateFace(wireframe, pVertices, new int[] { 2, 3, 11, 10 } );

            // the top
            ////////////////////////////////
            CreateFace(wireframe, pVertices, new int[] { 9, 10, 11, 12, 13, 14, 15, 8 } );

            // the bottom
            ////////////////////////////
            CreateFace(wireframe, pVertices, new int[] { 7, 6, 5, 4, 3, 2, 1, 0 } );

            // this is where the small block at the left is connected
            // This face is invisible in the drawing, but not in the shading
            var face = CreateFace(wireframe, pVertices, new int[] { 7, 0, 8, 15 } );
            wireframe.HideFace(face, true);

            // The side-planes
            ////////////////////////////////

            face = CreateFace(wireframe, pVertices, new int[] { 6, 7, 15, 14 } );
            wireframe.HideFace(face, true);

            face = CreateFace(wireframe, pVertices, new int[] { 5, 6, 14, 13 } );
            wireframe.HideFace(face, true);

            face = CreateFace(wireframe, pVertices, new int[] { 4, 5, 13, 12 } );
            wireframe.HideFace(face, true);

            // this is where the small block at the right is connected
            // This face is invisible in the drawing, but not in the shading
            face = CreateFace(wireframe, pVertices, new int[] { 3, 4, 12, 11 } );
            wireframe.HideFace(face, true);


            #endregion

            wireframe.EndOperation(
#if WireframeOptimizationDetection
                (EndOperationTasks.RefreshSelectionList | EndOperationTasks.OptimizeEdges));
#else
 EndOperationTasks.RefreshSelectionList);
#endif
        }

        #endregion wireframes

        #region create dimension

        //produce a collection of dimensions and their visual properties
        public override void CreateDimensions()
        {
            mDimensions.Clear();


            //Dimension of width
            Vect2 pMinPoint = Transform(new Vect2(-CutPositon, -Depth));
            Vect2 pMaxPoint = Transform(new Vect2(Width - CutPositon, -Depth));

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, 0), 
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.Width,
                this));

            //Dimension of cutposition
            pMinPoint = Transform(new Vect2(-CutPositon, 0));
            pMaxPoint = Transform(new Vect2(0, 0));

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, 0),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.CutPosition,
                this));

            //Dimension of cutwidth
            pMinPoint = Transform(new Vect2(0, 0));
            pMaxPoint = Transform(new Vect2(CutWidth, 0));

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, 0),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.CutWidth,
                this));

            //Dimension of depth
            pMinPoint = Transform(new Vect2(-CutPositon, 0));
            pMaxPoint = Transform(new Vect2(-CutPositon, -Depth));

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, 0),
                TransformOrientation(new Vect3(-2 * ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.Depth,
                this));

            //Dimension of cutdepth1
            pMinPoint = Transform(new Vect2(-CutPositon, 0));
            pMaxPoint = Transform(new Vect2(-CutPositon, CutDepth1));

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, 0),
                TransformOrientation(new Vect3(-ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.CutDepth1,
                this));

            //Dimension of cutdepth2
            pMinPoint = Transform(new Vect2(Width - CutPositon, CutDepth1));
            pMaxPoint = Transform(new Vect2(Width - CutPositon, CutDepth1 + CutDepth2));

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, 0),
                TransformOrientation(new Vect3(ParametricObjectDimension.Spacing, 0, 0)), ObjectParameter.CutDepth2,
                this));

            //Dimension of eveheight
            pMinPoint = Transform(new Vect2(Width - CutPositon, -Depth));
            pMaxPoint = pMinPoint;

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, EveHeight),
                TransformOrientation(new Vect3(0, -ParametricObjectDimension.Spacing, 0)), ObjectParameter.EveHeight,
                this));

            //Dimension of ridgeheight
            pMinPoint = Transform(new Vect2(Width - CutPositon, 0));
            pMaxPoint = pMinPoint;

            mDimensions.Add(new ParametricObjectDimension(new Vect3(pMinPoint, 0), new Vect3(pMaxPoint, RidgeHeight),
                TransformOrientation(new Vect3(0, ParametricObjectDimension.Spacing, 0)), ObjectParameter.RidgeHeight,
                this));
        }

        #endregion

        #region support methods

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.PB005;
        }

        #endregion

    }
}
