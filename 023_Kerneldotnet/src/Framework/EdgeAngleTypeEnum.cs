namespace Kernel.dotnet.Framework
{
    /// <summary>
    /// How the end angle of an edge is given.
    /// </summary>
    public enum EdgeAngleTypeEnum
    {
        Undefined,
        One_Angle,
        Two_Angle,
        SlopeAngle,
        eSymmetrical
    }
}
