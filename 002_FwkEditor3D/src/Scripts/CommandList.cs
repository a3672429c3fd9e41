/*
 * Queues edges, each a segment with two slot numbers, and replays them into the framework's
 * wireframe. Execute clears the wireframe and adds every queued edge inside one
 * BeginOperation/EndOperation pair. It then registers each new edge in its start vertex's EndEdges
 * at slot nNumDep minus one, and in its end vertex's EndEdges at slot nNumArr minus one.
 */
using Framework3D.Geometry;
using Framework3D.VirtualDatabase;
using Welnevan.Math.Geometry;
using Welnevan.Math.LinearAlgebra;
using System.Collections.Generic;

namespace FwkEditor3D.Scripts
{
    internal class CommandList
    {
        // For Changing Structure and View
        private MainForm m_mainForm;

        // Data Structure
        private List<EdgeCommand> mInputList;
        private Framework framework;


        public CommandList(MainForm mainform, Framework fm)
        {
            m_mainForm = mainform;
            mInputList = new List<EdgeCommand>();
            framework = fm;
        }

        /// <summary>
        /// Slot numbers are one-based: 1 writes index 0, and 0 gives index -1.
        /// </summary>
        internal void AddEdge(Vect3 pStartVertex, int nNumDep, Vect3 pEndVertex, int nNumArr)
        {
            mInputList.Add(new EdgeCommand(pStartVertex, nNumDep, pEndVertex, nNumArr));
        }

        internal void Execute()
        {
            framework.Wireframe.BeginOperation();

            // The queue is kept after Execute, so a second call rebuilds the same edges from
            // scratch.
            framework.Wireframe.Clear();
            foreach (EdgeCommand edge in mInputList)
            {
                HydroWireframeEdge wfEdge = (HydroWireframeEdge)framework.Wireframe.AddEdge(edge, null);
                (wfEdge.OrientedStartVertex as HydroWireframeVertex).EndEdges[edge.nNumDep - 1] = wfEdge;
                (wfEdge.OrientedEndVertex as HydroWireframeVertex).EndEdges[edge.nNumArr - 1] = wfEdge;
            }

            framework.Wireframe.EndOperation();
        }
    }

    internal class EdgeCommand : LineSegment3
    {
        private int mDep;
        private int mArr;

        public EdgeCommand(Vect3 pStartVertex, int nNumDep, Vect3 pEndVertex, int nNumArr) : base(pStartVertex, pEndVertex)
        {
            mDep = nNumDep;
            mArr = nNumArr;
        }

        internal int nNumDep
        {
            get { return mDep; }
        }
        internal int nNumArr
        {
            get { return mArr; }
        }
    }
}
