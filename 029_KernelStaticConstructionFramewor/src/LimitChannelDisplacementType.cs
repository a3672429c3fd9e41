namespace Kernel.StaticConstruction.FrameworkHelper
{
    /// <summary>
    /// Member kinds that carry a deflection limit, one bit each, so a beam can combine a
    /// horizontal and a vertical limit. The dialogs of each shape name the same bits after their
    /// members (I and II, the curtain-wall names, the beam and roof names). Values from
    /// CustomLimitForBeam on are limits of one beam.
    /// </summary>
    [System.Flags]
    public enum LimitChannelDisplacementType
    {
        None = 0x1,
        I = None,
        ChannelVertical = None,
        Mullion = 0x2,
        II = Mullion,
        MullionVertical = Mullion,
        OriginalMullionVertical = Mullion,
        VERTICAL_CURT_MULLION = Mullion,
        TransomVertical = 0x4,
        BeamVertical = TransomVertical,
        VERTICAL_CURT_UPPER_TRANSOM = TransomVertical,
        TransomHorizontal = 0x8,
        BeamHorizontal = TransomHorizontal,
        VERTICAL_CURT_LEFT_TRANSOM = TransomHorizontal,
        ITransom = TransomVertical | TransomHorizontal,
        Rafter = 0x10,
        RaftVertical = Rafter,
        IRafter = Rafter,
        ONE_PANE_RAFTER = Rafter,
        Facade = 0x20,
        FacadeVertical = Facade,
        Roof = 0x40,
        RoofVertical = Roof,
        Eave = 0x80,
        RoofTransomVertical = 0x100,
        RoofTranVertical = RoofTransomVertical,
        I_TransomIY = RoofTransomVertical,
        RoofTransomHorizontal = 0x200,
        RoofTranHorizontal = RoofTransomHorizontal,
        I_TransomIX = RoofTransomHorizontal,
        FacadeTransomVertical = 0x400,
        FacadeTranVertical = FacadeTransomVertical,
        II_TransomIY = FacadeTransomVertical,
        FacadeTransomHorizontal = 0x800,
        FacadeTranHorizontal = FacadeTransomHorizontal,
        II_TransomIX = FacadeTransomHorizontal,
        EaveTransomVertical = 0x1000,
        I_TransomEaveIY = EaveTransomVertical,
        EaveTransomHorizontal = 0x2000,
        I_TransomEaveIX = EaveTransomHorizontal,
        CustomLimitForBeam = 0x4000
    }
}
