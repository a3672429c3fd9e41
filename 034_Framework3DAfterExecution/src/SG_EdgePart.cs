/*
 * Tree node holding HN_EdgePartPartData, a global bounding box and extrusion data, whose accept
 * routes visitors to the SG_EdgePart overloads around its children.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;
using Kernel.dotnet;
using Welnevan.MathF.Geometry;

namespace Framework3D.AfterExecution
{
    public class SG_EdgePart : SG_Element
    {
        public HN_EdgePartPartData Data;
        public AABB3F GlobalBoundingBox;

        public SG_ExtrusionData exData;

        public SG_EdgePart(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext)
            : base(pViewContext)
        {
            // Fills exData with empty lists and a default frame: origin (0,0,0), axis (0,1,0) and
            // a perpendicular reference direction (0,0,1), so its members are non-null before any
            // extrusion is assigned.
            this.exData = new SG_ExtrusionData();
            // Each boundary entry pairs one list of (double, double) pairs with a list of such
            // lists.
            this.exData.exBoundaries = new List<Tuple<List<Tuple<double, double>>, List<List<Tuple<double, double>>>>>();
            this.exData.exCoord = new Welnevan.Math.LinearAlgebra.Vect3(0, 0, 0);
            this.exData.exAxis = new Welnevan.Math.LinearAlgebra.Vect3(0, 1, 0);
            this.exData.exRefDir = new Welnevan.Math.LinearAlgebra.Vect3(0, 0, 1);
            this.exData.materials = new List<Welnevan.VisualModeler3.Appearance.VisualMaterial>();
            this.exData.planCutList = new List<HN_IFCCuttingPtr>();
        }
        override public void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }
    }
}
