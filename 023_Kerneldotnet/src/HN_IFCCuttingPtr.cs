namespace Kernel.dotnet
{
    /// <summary>
    /// A cut of an extruded part for the IFC export, made by the native execution: one plane
    /// (HN_IFCCuttingPlanPtr), two or three planes that cut together, or a run of such cuts.
    /// Release frees the cut and the cuts it holds.
    /// </summary>
    public abstract class HN_IFCCuttingPtr
    {
        public virtual void Release()
        {
        }
    }
}
