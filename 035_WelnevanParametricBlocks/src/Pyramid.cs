/*
 * Models a pyramid whose base outline is built around the plan origin from points at about
 * mWidth/2, with its apex mHeight above mOrigo. Full, Half and Quarter partitions keep all or part
 * of the base. Parameters flow through GetParameter and SetParameterImpl, with bounds from
 * GetMinValue/GetMaxValue, and are stored as XML attributes. GenerateVerticesImpl writes the
 * transformed base outline into mActVertices. CreateWireframe joins those points into a ring and
 * links each one to the apex, and CreateDimensions adds width and height measurements. In Quarter,
 * mWidth holds twice the width that the parameter interface reports.
 */
namespace Welnevan.ParametricBlocks
{
    using System;
    using System.Collections.Generic;
    using System.Xml;

    using Math.LinearAlgebra;
    using Wireframe;
    using Utils;

    public class Pyramid : ParametricObject
    {
        //public primitives

        public readonly double widthMinVal = 300.0;
        /// <summary>
        /// These limits are readonly instance fields rather than constants. They are returned boxed
        /// by GetMinValue and GetMaxValue, and SetParameterImpl does not check values against them.
        /// </summary>
        public readonly double widthMaxVal = 10000.0;
        public readonly double heightMinVal = 300.0;
        public readonly double heightMaxVal = 10000.0;
        public readonly int numOfSegmentsMinVal = 3;
        public readonly int numOfSegmentsMaxVal = 40;

        //private primitives

        private double mWidth = 3000.0;
        private double mHeight = 3000.0;
        /// <summary>
        /// The default of 12 segments gives 30° steps in Full.
        /// </summary>
        private int mNumOfSegments = 12;
        /// <summary>
        /// The partition changes what mWidth means: in Quarter it is twice the reported width.
        /// </summary>
        private ObjectPartition mPartition = ObjectPartition.Full;


        public Pyramid(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext = null)
            :base(pViewContext)
        {
        }

        public override XmlNode Serialize(XmlDocument pDocument)
        {
            XmlNode node = base.Serialize(pDocument);

            XmlHelper.AddAttribute(node, "width", mWidth);
            XmlHelper.AddAttribute(node, "height", mHeight);
            XmlHelper.AddAttribute(node, "noOfSegments", mNumOfSegments);
            XmlHelper.AddAttribute(node, "partition", mPartition.ToString());

            return node;
        }

        public override void Deserialize(XmlNode pNode)
        {
            base.Deserialize(pNode);

            mWidth = XmlHelper.GetDoubleAttribute(pNode, "width");
            mHeight = XmlHelper.GetDoubleAttribute(pNode, "height");
            mNumOfSegments = XmlHelper.GetIntAttribute(pNode, "noOfSegments");
            // Enum.Parse throws ArgumentException when the attribute text names no ObjectPartition
            // member.
            mPartition = (ObjectPartition)Enum.Parse(typeof(ObjectPartition),
                                                     XmlHelper.GetAttribute(pNode, "partition"));
        }

        public override void ShallowSet(ParametricObject pObject)
        {
            base.ShallowSet(pObject);

            // This is a hard cast, so an object of another type throws InvalidCastException.
            Pyramid pyramid = (Pyramid)pObject;

            mWidth        = pyramid.mWidth;
            mHeight       = pyramid.mHeight;
            mNumOfSegments= pyramid.mNumOfSegments;
            mPartition    = pyramid.mPartition;
        }

        public override ParametricObject ShallowCopy()
        {
            Pyramid newPyramid = new Pyramid(base.ViewContext);
            newPyramid.ShallowSet(this);

            return newPyramid;
        }

        public override object GetMinValue(ObjectParameter paramType)
        {
            switch (paramType)
            {
                case ObjectParameter.Width:
                    return widthMinVal;

                case ObjectParameter.Height:
                    return heightMinVal;

                // Length has no bound here, the same null that any unlisted parameter gets;
                // GetParameter has no Length case either.
                case ObjectParameter.Length:
                    return null;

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
                    return null;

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
                    // Quarter reports half of the stored width. A stored 4000 reports 2000, which
                    // equals the radius mWidth/2 that the Quarter outline uses.
                    if( (mPartition == ObjectPartition.Full) || (mPartition == ObjectPartition.Half) )
                        return mWidth;
                    else
                        return mWidth* 0.5;

                case ObjectParameter.Height:
                    return mHeight;

                case ObjectParameter.SegmentsNo:
                    return mNumOfSegments;

                case ObjectParameter.Partition:
                    return mPartition;
            }

            return null;
        }

        /// <summary>
        /// Four entries are added, with no Length key. Width goes through GetParameter, so it
        /// carries the partition-adjusted value.
        /// </summary>
        public override Dictionary<ObjectParameter, object> GetParameters()
        {
            Dictionary<ObjectParameter, object> parameters = new Dictionary<ObjectParameter, object>();

            parameters.Add( ObjectParameter.Width, GetParameter( ObjectParameter.Width ) );
            parameters.Add( ObjectParameter.Height, GetParameter( ObjectParameter.Height ) );
            parameters.Add( ObjectParameter.SegmentsNo, GetParameter( ObjectParameter.SegmentsNo ) );
            parameters.Add( ObjectParameter.Partition, GetParameter( ObjectParameter.Partition ) );

            return parameters;
        }

        /// <summary>
        /// Values are unboxed directly. Width and Height must be boxed doubles, SegmentsNo a boxed
        /// int and Partition an ObjectPartition; anything else throws InvalidCastException.
        /// </summary>
        protected override void SetParameterImpl(ObjectParameter pParameter, object pValue)
        {
            switch (pParameter)
            {
                case ObjectParameter.Width:
                {
                    mWidth = (double)pValue;
                    // The doubling reads the partition already stored, so a width is doubled only
                    // if Quarter was set before it. Switching Partition afterwards does not
                    // rescale mWidth, and the reported width changes by a factor of two.
                    if (mPartition == ObjectPartition.Quarter)
                        mWidth *= 2;
                    break;
                }

                case ObjectParameter.Height:
                {
                    mHeight = (double)pValue;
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
            // A new list is built on every call, replacing the previous outline.
            mActVertices = new List<Vect2>();

            // Every partition starts on the +x axis at radius mWidth/2.
            Vect2 vertex = new Vect2(mWidth * 0.5, 0.0);
            double angle;

            // There is no default case, so any other partition value leaves mActVertices empty.
            switch (mPartition)
            {
                case ObjectPartition.Full:
                {
                    // Full places mNumOfSegments points spaced 2π/n apart; 12 segments give 30°
                    // steps and a 12-sided base. The ring is closed later by the modulo in
                    // CreateWireframe.
                    angle = 2 * Math.PI / mNumOfSegments;

                    for( int index = 0; index < mNumOfSegments; index++ )
                    {
                        mActVertices.Add(Transform(vertex));
                        vertex.Rotate(angle);
                    }

                    break;
                }

                case ObjectPartition.Half:
                {
                    // Half spans half a turn in mNumOfSegments steps.
                    angle = Math.PI / mNumOfSegments;
                    // offset is mWidth·sin(angle/2), the chord of one step on a circle of radius
                    // mWidth/2. For example, mWidth 3000 with 12 segments gives a 15° angle and an
                    // offset of about 392.
                    double offset = Math.Sin(angle * 0.5) * mWidth;

                    mActVertices.Add(Transform(vertex));
                    // The first point stays on the x axis while the next one is raised by half a
                    // chord, so the arc begins offset/2 above y = 0.
                    vertex.y += offset * 0.5;

                    // This adds n - 1 points starting from the raised point. The rotation after
                    // the final point is never used, because the next vertex is set directly.
                    for (int index = 0; index < mNumOfSegments-1; index++)
                    {
                        mActVertices.Add(Transform(vertex));
                        vertex.Rotate(angle);
                    }

                    // The arc ends at (-mWidth/2, offset/2), mirroring the raised start, and then
                    // drops to y = 0, so Half yields n + 2 points.
                    vertex = new Vect2( -mWidth*0.5, offset * 0.5);
                    mActVertices.Add(Transform(vertex));

                    vertex.y = 0.0;
                    mActVertices.Add(Transform(vertex));
                    break;
                }

                case ObjectPartition.Quarter:
                {
                    // Quarter spans a quarter turn in mNumOfSegments steps; 12 segments give 7.5°
                    // each.
                    angle = Math.PI * 0.5 / mNumOfSegments;
                    double offset = Math.Sin(angle * 0.5) * mWidth;

                    // Quarter opens with the origin, so the outline has two straight edges back to
                    // the centre. With its closing point on (0, mWidth/2) it has n + 3 points.
                    mActVertices.Add(Transform(new Vect2(0.0, 0.0)));

                    mActVertices.Add(Transform(vertex));
                    vertex.y += offset * 0.5;

                    for (int index = 0; index < mNumOfSegments-1; index++)
                    {
                        mActVertices.Add(Transform(vertex));
                        vertex.Rotate(angle);
                    }

                    // This mirrors the Half ending across the diagonal: the arc ends offset/2 to
                    // the +x side of the +y axis and then steps onto x = 0.
                    vertex = new Vect2(offset*0.5, mWidth*0.5);

                    mActVertices.Add(Transform(vertex));

                    vertex.x = 0.0;
                    mActVertices.Add(Transform(vertex));
                    break;
                }
            }
        }

        /// <summary>
        /// subwireframeVertices holds the Count base vertices at z = 0, followed by the apex at
        /// index Count.
        /// </summary>
        public override void CreateWireframe(BuildingBlockWireframeModel wireframe, WireframeGroup group)
        {
            List<WireframeVertex> subwireframeVertices = new List<WireframeVertex>();

            wireframe.BeginOperation(group);

            // This makes sure mActVertices is filled before the base vertices are read from it.
            EnsureVerticesGenerated();

            WireframeVertex wireframeVertex;

            foreach (Vect2 vertex in mActVertices)
            {
                wireframeVertex = wireframe.AddVertex( new Vect3(vertex.x, vertex.y, 0.0) );
                subwireframeVertices.Add(wireframeVertex);
            }

            // The apex takes mOrigo's x and y and is raised to mHeight.
            wireframeVertex = wireframe.AddVertex(new Vect3(mOrigo.x, mOrigo.y, mHeight));
            subwireframeVertices.Add(wireframeVertex);

            // Ring edges wrap around through the modulo, then the next loop links each base point
            // to the apex. A Full 12-segment pyramid yields 13 vertices and 24 edges.
            for (int index = 0; index < mActVertices.Count; index++)
            {
                int nextIndex = (index + 1) % mActVertices.Count;
                AddEdge( subwireframeVertices[index], subwireframeVertices[nextIndex], wireframe );
            }

            for (int index = 0; index < mActVertices.Count; index++)
            {
                AddEdge(subwireframeVertices[index], subwireframeVertices[mActVertices.Count], wireframe);
            }

            wireframe.EndOperation();
        }

        public override void CreateDimensions()
        {
            mDimensions.Clear();

            // Width is measured along y = -mWidth/2 from x = -mWidth/2 to mWidth/2. It uses the
            // stored mWidth for every partition and is offset by Spacing towards -y.
            Vect2 point1 = Transform(new Vect2(-mWidth / 2, -mWidth / 2));
            Vect2 point2 = Transform(new Vect2(mWidth / 2, -mWidth / 2 ));

            mDimensions.Add(new ParametricObjectDimension( new Vect3(point1, 0.0),
                                                            new Vect3(point2, 0.0),
                                                            TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
                                                            ObjectParameter.Width,
                                                            this));

            // Height is a vertical measurement at the plan point (mWidth/2, -mWidth/2), running
            // from z = 0 to mHeight, with the same -y offset as the width.
            point1 = Transform(new Vect2(mWidth / 2, -mWidth / 2));
            point2 = point1;

            mDimensions.Add(new ParametricObjectDimension( new Vect3(point1, 0.0),
                                                            new Vect3(point2, mHeight),
                                                            TransformOrientation(new Vect3(0.0, -ParametricObjectDimension.Spacing, 0.0)),
                                                            ObjectParameter.Height,
                                                            this));
        }

        public override ParametricObjectType GetObjectType()
        {
            return ParametricObjectType.Pyramid;
        }
    }
}
