/*
 * Tree node holding start and end points, a direction, two offsets and a text string behind plain
 * get/set properties; accept routes visitors to the SG_LineDimension overloads around its
 * children.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.AfterExecution
{
    public class SG_LineDimension : SG_Element
    {
        private Welnevan.Math.LinearAlgebra.Vect3 mStartPoint;
        private Welnevan.Math.LinearAlgebra.Vect3 mEndPoint;
        private Welnevan.Math.LinearAlgebra.Vect3 mDirection;
        /// <summary>
        /// Both offsets start at 0 and mText at null until set; nothing in this class derives them
        /// from the points.
        /// </summary>
        private double mStartOffset;
        private double mEndOffset;
        private string mText;

        public SG_LineDimension(IViewContext pViewContext)
            : base(pViewContext)
        {
            // Constructs the three vectors up front so the getters return constructed values
            // before any setter runs; each setter then replaces its vector outright.
            mStartPoint = new Vect3();
            mEndPoint = new Vect3();
            mDirection = new Vect3();
        }

        public Welnevan.Math.LinearAlgebra.Vect3 StartPoint
        {
            get { return mStartPoint; }
            set { mStartPoint = value; }
        }

        public Welnevan.Math.LinearAlgebra.Vect3 EndPoint
        {
            get { return mEndPoint; }
            set { mEndPoint = value; }
        }

        public Welnevan.Math.LinearAlgebra.Vect3 Direction
        {
            get { return mDirection; }
            // Stored as given; the setter neither normalises the vector nor checks it against the
            // start and end points.
            set { mDirection = value; }
        }

        public double StartOffset
        {
            get { return mStartOffset; }
            set { mStartOffset = value; }
        }

        public double EndOffset
        {
            get { return mEndOffset; }
            set { mEndOffset = value; }
        }

        public string Text
        {
            get { return mText; }
            set { mText = value; }
        }

        public override void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }
    }
}
