/*
 * Tree node without data of its own whose accept override routes visitors to the SG_Shape
 * overloads before and after its children.
 */
using System;
using System.Collections.Generic;
using Welnevan.AppFwExt.ProjectFramework;

namespace Framework3D.AfterExecution
{
    public class SG_Shape : SG_Element
    {
        public SG_Shape(Welnevan.AppFwExt.ProjectFramework.IViewContext pViewContext)
            : base(pViewContext)
        {
        }

        public override void accept(SG_Visitor visitor)
        {
            visitor.visiting(this);
            acceptChildren(visitor);
            visitor.visited(this);
        }
    }
}
