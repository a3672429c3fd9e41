/*
 * Names the parameters of parametric blocks; members take values from zero upward in their
 * declared order.
 */
namespace Welnevan.ParametricBlocks
{
	public enum ObjectParameter
	{
		Depth,
		Width,
		Height,
		Length,
        Radius,
		CutDepth,
		CutDepth1,
		CutDepth2,
		CutPosition,
		CutWidth,
		T_Depth,
		T_Width,
		T_Position,
		Right_Width,
		Left_Width,
		Delta_Left,
		Delta_Right,
		EveHeight,
		EveHeight_Left,
		EveHeight_Right,
		RidgeHeight,
		Alpha,
		Depth1,
        D1,
        D2,
        D3,
        D4,
        D5,
        D6,
        D7,
        Depth2,
        SegmentsNo,
        Partition,
        TotalHeight,
		/// <summary>
		/// None follows 34 members, so its value is 34; inserting a member above it shifts that
		/// value.
		/// </summary>
		None
	}
}
