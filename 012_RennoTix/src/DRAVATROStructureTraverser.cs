/*
 * Walks a project depth first and hands each object to the worker. For each construction the order
 * is: the construction, its fillers, its nodes, its edges (each edge followed by its extrusions),
 * then its filler constructions, recursively. The first Work call that returns false stops the
 * whole walk, and false goes back to the caller. The worker's level is raised on entering a
 * construction and lowered on leaving it.
 */
namespace RennoTix
{
    public class DRAVATROStructureTraverser
    {
        /// <summary>
        /// One worker serves the whole walk and carries its level across calls.
        /// </summary>
        private DRAVATROStructureWorker m_worker;

        public DRAVATROStructureTraverser(DRAVATROStructureWorker worker)
        {
            m_worker = worker;
        }

        public bool Traverse(DRAVATROProject project)
        {
            // Counts are read before each loop, so the worker must not add or remove items while
            // the walk runs.
            int count = project.CountConstructions();
            for (int i = 0; i < count; i++)
            {
                DRAVATROConstruction o = project.GetConstructionAt(i);
                if (!TraverseConstruction(o))
                {
                    return false;
                }
            }
            return true;
        }

        private bool TraverseConstruction(DRAVATROConstruction construction)
        {
            // Raised before WorkConstruction, so a top-level construction sees level 1 and its
            // filler constructions see level 2. Early false returns skip decreaseLevel, so the
            // level stays raised after an aborted walk.
            m_worker.increaseLevel();
            if (!m_worker.WorkConstruction(construction))
            {
                return false;
            }

            // traverse fillers
            int count = construction.CountFillers();
            for (int i = 0; i < count; i++)
            {
                DRAVATROFiller filler = construction.GetFillerAt(i);
                if (!m_worker.WorkFiller(filler))
                {
                    return false;
                }
            }

            // traverse nodes
            count = construction.CountNodes();
            for (int i = 0; i < count; i++)
            {
                DRAVATRONode node = construction.GetNodeAt(i);
                if (!m_worker.WorkNode(node))
                {
                    return false;
                }
            }

            // traverse edges
            count = construction.CountEdges();
            for (int i = 0; i < count; i++)
            {
                DRAVATROEdge edge = construction.GetEdgeAt(i);
                if (!TraverseEdge(edge))
                {
                    return false;
                }
            }

            // traverse filler constructions
            count = construction.CountFillerConstructions();
            for (int i = 0; i < count; i++)
            {
                DRAVATROConstruction fc = construction.GetFillerConstructionAt(i);
                // Recursion depth equals the nesting depth of filler constructions.
                if (!TraverseConstruction(fc))
                {
                    return false;
                }
            }
            // Lowered here so sibling constructions see the same level as this one.
            m_worker.decreaseLevel();
            return true;
        }

        private bool TraverseEdge(DRAVATROEdge edge)
        {
            // The edge is handed to the worker before its extrusions, and if that call fails, its
            // extrusions are not visited.
            if (!m_worker.WorkEdge(edge))
            {
                return false;
            }

            // traverse extrusions along given axis
            int count = edge.CountExtrusions();
            for (int i = 0; i < count; i++)
            {
                DRAVATROProfileInstanceWithClippings extrusion = edge.GetExtrusionsAt(i);
                if (!m_worker.WorkExtrusion(extrusion))
                {
                    return false;
                }
            }
            return true;
        }
    }
}
