namespace RennoTix
{
    /// <summary>
    /// Base visitor for DRAVATROStructureTraverser. Every Work method returns true, so the walk goes
    /// on. Override a method and return false to stop the whole traversal.
    /// </summary>
    public class DRAVATROStructureWorker
    {
        /// <summary>
        /// Construction nesting depth. It is 0 before any construction is entered.
        /// </summary>
        private int m_level;

        public DRAVATROStructureWorker()
        {
            m_level = 0;
        }
        public int level()
        {
            return m_level;
        }

        public void increaseLevel()
        {
            ++m_level;
        }

        public void decreaseLevel()
        {
            --m_level;
        }

        public virtual bool WorkConstruction(DRAVATROConstruction construction)
        {
            return true;
        }

        public virtual bool WorkFiller(DRAVATROFiller filler)
        {
            return true;
        }

        public virtual bool WorkNode(DRAVATRONode node)
        {
            return true;
        }

        public virtual bool WorkEdge(DRAVATROEdge edge)
        {
            return true;
        }

        public virtual bool WorkExtrusion(DRAVATROProfileInstanceWithClippings extrusions)
        {
            return true;
        }
    }
}
