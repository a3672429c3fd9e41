namespace Kernel.StaticConstruction.FrameworkHelper.ModelWrapper
{
    /// <summary>
    /// How a support row holds the beams. The values are those of the calculation's
    /// StaticCalcModule.ESupportType, which a fixation takes over by a cast.
    /// </summary>
    public enum BeamLoadSupportType
    {
        None = 0,
        Pinned = 1,
        BLST_PINNED = Pinned,
        Move = 2,
        BLST_MOVE = Move
    }
}
