/*
 * Tree node for a segment between two endpoints fixed at construction plus a dashed flag, routing
 * visitors to the SG_Line overloads around its children.
 */
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.AfterExecution
{
    /// <summary>
    /// This represents a line.
    /// Used for hidden line visualization.
    /// </summary>
    public class SG_Line : SG_Element
    {
        private Vect3 mPoint1;
        private Vect3 mPoint2;
        /// <summary>
        /// False until Dashed is set.
        /// </summary>
        private bool mDashed;

        public SG_Line(IViewContext pViewContext, Vect3 p1, Vect3 p2)
            : base(pViewContext)
        {
            // Builds new vectors from the caller's components so the line keeps its own endpoints,
            // which have getters only and cannot be replaced after construction.
            mPoint1 = new Vect3(p1.x, p1.y, p1.z);
            mPoint2 = new Vect3(p2.x, p2.y, p2.z);
        }

        public Vect3 Point1
        {
            get { return mPoint1; }
        }

        public Vect3 Point2
        {
            get { return mPoint2; }
        }

        public bool Dashed
        {
            get { return mDashed; }
            set { mDashed = value; }
        }

        public override void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }
    }
}
