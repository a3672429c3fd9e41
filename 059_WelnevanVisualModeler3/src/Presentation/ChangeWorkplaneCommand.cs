/*
 * Carries a node id and its workplane so the presentation side can update that workplane. Execute
 * forwards to the acceptor.
 */
using System;
using Welnevan.Math;
using Welnevan.Math.Geometry;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Presentation
{

    [Serializable]
    public class ChangeWorkplaneCommand : PresentationCommand
    {
        public int NodeId {get;}
        public WorkPlane WorkPlane {get;}

        public ChangeWorkplaneCommand(VisualWorkplane visualWorkplane) : base()
        {
          NodeId = visualWorkplane.Id;
          // The workplane is stored as the node returns it, without the Copy() used when the
          // workplane is first added.
          WorkPlane = visualWorkplane.WorkPlane;
        }

        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
