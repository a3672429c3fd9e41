/*
 * Tree node storing a single-precision normal and a double offset behind plain properties, whose
 * accept override routes visitors to the SG_InfillSymbol overloads around its children.
 */
using System;
using Welnevan.AppFwExt.ProjectFramework;
using Welnevan.VisualModeler3.Appearance;
using Welnevan.MathF.LinearAlgebra;
using Welnevan.Math.LinearAlgebra;

namespace Framework3D.AfterExecution
{
    public class SG_InfillSymbol : SG_Element
    {
        /// <summary>
        /// Never assigned in this class; it keeps its default until Normal is set.
        /// </summary>
        private Vect3F _normal;
        private Double _offset = 0;

        public SG_InfillSymbol(IViewContext pViewContext)
            : base(pViewContext)
        { }

        public Vect3F Normal
        {
            get { return _normal; }
            set { _normal = value; }
        }

        public Double Offset
        {
            get { return _offset; }
            set { _offset = value; }
        }

        public override void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }

    }
}
