/*
 * Signals leaving a camera-direction-based group; it carries no data and only forwards itself to
 * the acceptor.
 */
using System;
using Welnevan.VisualModeler3.SceneGraph;

namespace Welnevan.VisualModeler3.Presentation
{
    [Serializable]
    public class LeftCDBGroupPC : PresentationCommand
    {
        public override void Execute(IPresentationCommandAcceptor acceptor)
        {
            acceptor.Accept(this);
        }
    }
}
