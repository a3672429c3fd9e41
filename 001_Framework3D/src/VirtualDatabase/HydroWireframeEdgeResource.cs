/*
 * Holds the data attached to one wireframe edge: a display name, an edge type reference, a
 * mirrored flag, three angles and an edit id. Both constructors start from the placeholder name
 * "---", no edge type and a fresh ObjectId. Clone copies the name, type, flag and angles into a
 * new instance built on the same view context, while the copy keeps the fresh EditId its
 * constructor made. GetSlopeOffset combines a delta vector and radius, which
 * ResourceFinder.findDeltaRadius returns for this resource, with a given angle.
 */
using System;

using Welnevan.Math.LinearAlgebra;
using Welnevan.Serialization.Attributes;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.Wireframe;

using Kernel.dotnet;
using Kernel.dotnet.Framework;
using Kernel.dotnet.SceneGraph;

using Framework3D.Geometry.Blocks;

namespace Framework3D.VirtualDatabase
{
    [Serializable]
    public class HydroWireframeEdgeResource : WireframeResource
    {
        private string m_Name;
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                m_Name = value;
            }
        }

        [SkipAttribute]
        private EdgeTypeReferencePtr m_EdgeType;
        public EdgeTypeReferencePtr EdgeType
        {
            get
            {
                return m_EdgeType;
            }
            set
            {
                m_EdgeType = value;
            }
        }        

        private bool m_Mirrored;
        public bool Mirrored
        {
            get
            {
                return m_Mirrored;
            }
            set
            {
                m_Mirrored = value;
            }
        }

        private double m_InputAngle;
        public double InputAngle
        {
            get
            {
                return m_InputAngle;
            }
            set
            {
                m_InputAngle = value;
            }
        }

        private double m_InputAngleR;
        public double InputAngleR
        {
            get
            {
                return m_InputAngleR;
            }
            set
            {
                m_InputAngleR = value;
            }
        }

        private double m_InputAngleL;
        public double InputAngleL
        {
            get
            {
                return m_InputAngleL;
            }
            set
            {
                m_InputAngleL = value;
            }
        }

        public ObjectId EditId { get; set; }

        /// <summary>
        ///  Konstruktor (Deserialisierung, Clone()).
        /// </summary>
        public HydroWireframeEdgeResource()
        {
            Name = "---";
            EdgeType = null;
            EditId = new ObjectId();
        }


        /// <summary>
        /// Used when a view context exists, as by Clone and by the resource validator that creates
        /// default edge resources.
        /// </summary>
        public HydroWireframeEdgeResource(IViewContext pViewContext)
            : base(pViewContext)
        {
            Name = "---";
            EdgeType = null;
            EditId = new ObjectId();
        }

        /// <summary>
        /// Returns false for every argument, including this same instance, so this overload never
        /// reports two edge resources as equal.
        /// </summary>
        public override bool Equals(WireframeResource other)
        {
            return false;
        }

        public override WireframeResource Clone()
        {
            var clone = new HydroWireframeEdgeResource(ViewContext);
            clone.InputAngle = m_InputAngle;
            clone.InputAngleR = m_InputAngleR;
            clone.InputAngleL = m_InputAngleL;
            clone.Mirrored = m_Mirrored;
            clone.Name = m_Name;
            clone.EdgeType = m_EdgeType;
            return clone;
        }

        /// <summary>
        /// Takes the angle in radians, since it is passed straight to Math.Cos, Math.Sin and
        /// Math.Tan. It adds the delta vector to the radius point at that angle, then shifts that
        /// point's height by |x| / -tan(angle). Example: delta (0,0), radius 1 and angle π/4 give
        /// the point (0.707, 0.707), so d = 0.707 / -1 = -0.707 and the result is 0. At angle 0 the
        /// tangent is zero, so d becomes an infinity or NaN.
        /// </summary>
        public double GetSlopeOffset(double angle)
        {
            var outletInfos = ResourceFinder.findDeltaRadius(this);
            Vect2 center = outletInfos.delta;
            Vect2 rCenter = new Vect2(Math.Cos(angle), Math.Sin(angle)) * outletInfos.radius;
            Vect2 sum = center + rCenter;
            double d = Math.Abs(sum.x) / -Math.Tan(angle);
            return center.y + rCenter.y + d;
        }

    } // class HydroWireframeEdgeResource
} // Framework3D.VirtualDatabase
