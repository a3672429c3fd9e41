/*
 * Models a prism built by extruding a plan outline to mHeight. The outline is made of two
 * half-circle arcs of radius mWidth/2, centred at RightCenter and LeftCenter, and spans x from
 * -mLength/2 to mLength/2 and y from -mWidth to 0 before Transform is applied. Parameters are read
 * and written through GetParameter and SetParameterImpl, bounded by GetMinValue/GetMaxValue, and
 * persisted as XML attributes. GenerateVerticesImpl fills mActVertices with the transformed
 * outline, which CreateWireframe extrudes and CreateDimensions measures. When the partition is not
 * Full, only the right half is built, and mLength then holds twice the length that the parameter
 * interface reports.
 */
namespace Welnevan.ParametricBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Math.LinearAlgebra;
    using Wireframe;
    using Utils;

    public class Prism : ParametricObject
    {
        /// <summary>
        /// These limits are returned boxed by GetMinValue and GetMaxValue; SetParameterImpl does
        /// not compare values against them.
        /// </summary>
        public const double widthMinVal = 300.0;
        public const double widthMaxVal = 10000.0;
        public const double heightMinVal = 300.0;
        public const double heightMaxVal = 10000.0;
        public const double lengthMinVal = 300.0;
        public const double lengthMaxVal = 10000.0;
        /// <summary>
        /// Segments are counted per half circle, so the minimum of 3 gives 4 points on each arc.
        /// </summary>
        public const int numOfSegmentsMinVal = 3;
        public const int numOfSegmentsMaxVal = 10;

        /// <summary>
        /// Centre of the left arc. With mLength 6000 and mWidth 3000 it is (-1500, -1500), so an
        /// arc of radius 1500 reaches x = -3000, which is -mLength/2.
        /// </summary>
        private Vect2 LeftCenter
        {
            get { return new Vect2(-(mLength - mWidth) * 0.5, -mWidth * 0.5); }
        }
        /// <summary>
        /// Mirror of LeftCenter. For the default sizes it is (1500, -1500), so the right arc
        /// reaches x = 3000, which is mLength/2.
        /// </summary>
        private Vect2 RightCenter
        {
            get { return new Vect2((mLength - mWidth) * 0.5, -mWidth * 0.5); }
        }

        /// <summary>
        /// The defaults give a 6000 by 3000 plan, 3000 high, with 4 segments per arc.
        /// </summary>
        private double mWidth = 3000.0;
        private double mHeight = 3000.0;
        private double mLength = 6000.0;
        private int mNumOfSegments = 4;
        /// <summary>
        /// The partition decides whether mLength is the full length or twice the reported half
        /// length; see GetParameter and SetParameterImpl.
        /// </summary>
        private ObjectPartition mPartition = ObjectPartition.Full;

        public Prism(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null)
            : base(pViewContext)
        {
        }

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            // This is a hard cast, so a ParametricObject of another type throws
            // InvalidCastException.
            Prism prism = (Prism)pObject;

            mWidth = prism.mWidth;
            mHeight = prism.mHeight;
            mLength = prism.mLength;
            mNumOfSegments = prism.mNumOfSegments;
            mPartition = prism.mPartition;
        }

        public override ParametricObject ShallowCopy()
        {
            Prism newPrisma = new Prism(base.ViewContext);
            newPrisma.ShallowSet(this);

            return newPrisma;
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode node = base.Serialize(pDocument);

            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "height", mHeight);
            XmlHelper.AddAttribute(node, "length", mLength);
            XmlHelper.AddAttribute(node, "noOfSegments", mNumOfSegments);
            XmlHelper.AddAttribute(node, "partition", mPartition.ToString());

            return node;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mHeight = XmlHelper.GetDoubleAttribute(pNode, "height");
            mLength = XmlHelper.GetDoubleAttribute(pNode, "length");
            mNumOfSegments = XmlHelper.GetIntAttribute(pNode, "noOfSegments");
            // Enum.Parse throws ArgumentException when the attribute text names no ObjectPartition
            // member.
            mPartition = (ObjectPartition)Enum.Parse(typeof(ObjectPartition),
                                                     XmlHelper.GetAttribute(pNode, "partition"));
        }

        /// <summary>
        /// Returns boxed doubles for the three sizes and a boxed int for SegmentsNo. Any other
        /// parameter, Partition included, gives null.
        /// </summary>
        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return widthMinVal;

                case ObjectParameter.Height:
                    return heightMinVal;

                case ObjectParameter.Length:
                    return lengthMinVal;

                case ObjectParameter.SegmentsNo:
                    return numOfSegmentsMinVal;
            }

            return null;
        }

        public override object GetMaxValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return widthMaxVal;

                case ObjectParameter.Height:
                    return heightMaxVal;

                case ObjectParameter.Length:
                    return lengthMaxVal;

                case ObjectParameter.SegmentsNo:
                    return numOfSegmentsMaxVal;
            }

            return null;
        }


        public override object GetParameter(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return mWidth;

                case ObjectParameter.Height:
                    return mHeight;

                case ObjectParameter.Length:
                    // Outside Full, only half of the stored length is reported. For example, a
                    // Half prism with mLength 6000 reports 3000.
                    if (mPartition == ObjectPartition.Full)
                        return mLength;                    
                    else
                        return mLength * 0.5;

                case ObjectParameter.SegmentsNo:
                    return mNumOfSegments;

                case ObjectParameter.Partition:
                    return mPartition;
            }

            return null;
        }

        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            // Length goes through GetParameter, so the dictionary carries the partition-adjusted
            // value rather than mLength itself.
            Dictionary<ObjectParameter, object> parameters = new System.Collections.Generic.Dictionary<ObjectParameter, object>(){
                                                                 { ObjectParameter.Width, GetParameter(ObjectParameter.Width) },
                                                                 { ObjectParameter.Height, GetParameter(ObjectParameter.Height) },
                                                                 { ObjectParameter.Length, GetParameter(ObjectParameter.Length) },
                                                                 { ObjectParameter.SegmentsNo, GetParameter(ObjectParameter.SegmentsNo) },
                                                                 { ObjectParameter.Partition, GetParameter(ObjectParameter.Partition) }                                                                
                                                             };

            return parameters;
        }

        /// <summary>
        /// Values are unboxed directly. Width, Height and Length must arrive as boxed doubles,
        /// SegmentsNo as a boxed int and Partition as an ObjectPartition; any other type throws
        /// InvalidCastException.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter pParameter, object pValue)
        {
            switch (pParameter)
            {
                case ObjectParameter.Width:
                    {
                        mWidth = (double)pValue;
                        break;
                    }

                case ObjectParameter.Height:
                    {
                        mHeight = (double)pValue;
                        break;
                    }

                case ObjectParameter.Length:
                    {
                        // The doubling reads the partition already stored, so a Length meant for a
                        // half prism is doubled only if Partition was set first. Changing
                        // Partition afterwards does not rescale mLength, so the reported length
                        // halves or doubles instead. Example: in Half, setting 3000 stores 6000,
                        // and GetParameter then returns 3000.
                        mLength = (double)pValue;
                        if (mPartition != ObjectPartition.Full)
                            mLength *= 2;
                        break;
                    }

                case ObjectParameter.SegmentsNo:
                    {
                        mNumOfSegments = (int)pValue;
                        break;
                    }

                case ObjectParameter.Partition:
                    {
                        mPartition = (ObjectPartition)pValue;
                        break;
                    }
            }
        }

        protected override void GenerateVerticesImpl()
        {
            // A new list is built on every call, so any previous outline is discarded.
            mActVertices = new List<Vect2>();

            // This starting offset has radius mWidth/2 and points along -y. Added to RightCenter,
            // it gives the right arc's end point ((mLength - mWidth)/2, -mWidth).
            Vect2 vertex = new Vect2(0.0, -mWidth * 0.5);
            // Half a turn is split into mNumOfSegments steps. The loop runs mNumOfSegments + 1
            // times so both arc end points are included; for example, 4 segments give 45° steps
            // and 5 points.
            double angle = Math.PI / mNumOfSegments;

            for (int index = 0; index <= mNumOfSegments; index++)
            {
                // Rotation is applied to the untranslated offset, so every point stays mWidth/2
                // from RightCenter. After a half turn the last point lies at y = 0.
                mActVertices.Add(Transform(vertex + RightCenter));
                vertex.Rotate(angle);
            }

            if( mPartition == ObjectPartition.Full )
            {
                // The left arc starts from a +y offset, so it begins on y = 0 where the right arc
                // ended and finishes at y = -mWidth. This keeps the list in outline order; Full
                // with 4 segments has 10 vertices.
                vertex = new Vect2(0.0, mWidth * 0.5);

                for (int index = 0; index <= mNumOfSegments; index++)
                {
                    mActVertices.Add(Transform(vertex + LeftCenter));
                    vertex.Rotate(angle);
                }
            }
            else
            {
                // Any partition other than Full closes the right arc with two points on x = 0, at
                // y = 0 and at y = -mWidth, giving mNumOfSegments + 3 vertices.
                mActVertices.Add(Transform(new Vect2(0.0, 0.0)));
                mActVertices.Add(Transform(new Vect2(0.0, -mWidth)));
            }
        }

        /// <summary>
        /// subwireframeVertices holds the Count bottom vertices at z = 0 followed by the Count top
        /// vertices at mHeight, so index i + Count is the top vertex above bottom vertex i. The
        /// outline points were transformed when generated, so their x and y are used as they are.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> subwireframeVertices = new List<WireframeVertex>();

            // BeginOperation and EndOperation bracket every AddVertex and AddEdge call made for
            // this group.
            wireframe.BeginOperation(group);

            // This runs before the loops so that mActVertices is filled when they read it.
            EnsureVerticesGenerated();

            WireframeVertex wireframeVertex;

            foreach (Vect2 vertex in mActVertices)
            {
                wireframeVertex = wireframe.AddVertex(new Vect3(vertex.x, vertex.y, 0.0));
                subwireframeVertices.Add(wireframeVertex);
            }

            foreach (Vect2 vertex in mActVertices)
            {
                wireframeVertex = wireframe.AddVertex(new Vect3(vertex.x, vertex.y, mHeight));
                subwireframeVertices.Add(wireframeVertex);
            }

            // The modulo closes each ring by joining the last vertex to the first. With 10 outline
            // points the method adds 20 vertices and 30 edges: 10 on top, 10 on the bottom and 10
            // vertical.
            for (int index = 0; index < mActVertices.Count; index++)
            {
                int nextIndex = (index + 1) % mActVertices.Count;
                AddEdge(subwireframeVertices[index + mActVertices.Count], subwireframeVertices[nextIndex + mActVertices.Count], wireframe);
            }

            for (int index = 0; index < mActVertices.Count; index++)
            {
                int nextIndex = (index + 1) % mActVertices.Count;
                AddEdge(subwireframeVertices[index], subwireframeVertices[nextIndex], wireframe);
            }

            for (int index = 0; index < mActVertices.Count; index++)
            {
                AddEdge(subwireframeVertices[index], subwireframeVertices[index + mActVertices.Count], wireframe);
            }

            wireframe.EndOperation();
        }

        public override void CreateDimensions()
        {
            // Dimensions are rebuilt from scratch on every call, so old entries never accumulate.
            mDimensions.Clear();
            Vect2 point1;
            Vect2 point2;

            // Half and Quarter measure from x = 0 to mLength/2, matching the right-half outline,
            // while Full measures the whole span from -mLength/2 to mLength/2. Both dimensions lie
            // on the y = -mWidth edge and are offset by Spacing towards -y.
            switch( mPartition )
            {
                case ObjectPartition.Half:
                case ObjectPartition.Quarter:
                {
                    point1 = Transform(new Vect2( 0.0, -mWidth));
                    point2 = Transform(new Vect2( mLength / 2.0, -mWidth));
                    break;
                }
                case ObjectPartition.Full:
                default:
                {
                    point1 = Transform(new Vect2(-mLength / 2.0, -mWidth));
                    point2 = Transform(new Vect2( mLength / 2.0, -mWidth));
                    break;
                }
            }
            
            mDimensions.Add( new ParametricObjectDimension( new Vect3( point1, 0.0 ), 
                                                            new Vect3( point2, 0.0 ), 
                                                            TransformOrientation( new Vect3( 0.0, -ParametricObjectDimension.Spacing, 0.0 ) ),
                                                            ObjectParameter.Length,
                                                            this ) );

            // Width is measured on the line x = mLength/2, from y = 0 to y = -mWidth, and offset
            // by Spacing towards +x.
            point1 = Transform(new Vect2(mLength / 2.0,  0.0   ));
            point2 = Transform(new Vect2(mLength / 2.0, -mWidth));

            mDimensions.Add( new ParametricObjectDimension( new Vect3( point1, 0.0 ),
                                                            new Vect3( point2, 0.0 ),
                                                            TransformOrientation( new Vect3( ParametricObjectDimension.Spacing, 0.0, 0.0 ) ),
                                                            ObjectParameter.Width,
                                                            this ) );

            // The height dimension starts and ends at the same plan point (mLength/2, -mWidth) and
            // differs only in z, running from 0 to mHeight.
            point1 = Transform(new Vect2(mLength / 2.0, -mWidth));
            point2 = point1;

            mDimensions.Add( new ParametricObjectDimension( new Vect3( point1, 0.0 ),
                                                            new Vect3( point2, mHeight ),
                                                            TransformOrientation( new Vect3( ParametricObjectDimension.Spacing, -ParametricObjectDimension.Spacing, 0.0 ) ),
                                                            ObjectParameter.Height,
                                                            this ) );
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.Prism;
        }
    }
}
