namespace Welnevan.GridManager.Commands {
	/// <summary>
	/// The numeric values are explicit, so reordering the members does not change stored or passed
	/// values.
	/// </summary>
	public enum ChainingMode { LockOutlineOnlyOne = 0, LockOutlineShiftOtherDivisions = 1, UnlockedShiftOtherDivisions = 2, NoChain = 3 }

	public enum BayExtensionMode { Minus = 0, Center = 1, Plus = 2,
		// The names the grid manager tools use: the start (Minus) or end (Plus) of the bay moves.
		Start = Minus, End = Plus,
		// The names 039's handle menu uses: top/left is the minus side, bottom/right the plus side.
		e_Top_Left = Minus, e_Bottom_Right = Plus }
	public enum BayExtensionModeFilter {
		None  = 0,
		Minus = 1,
		Plus  = 2,
		/// <summary>
		/// Both equals Minus | Plus (1 | 2 = 3), so a filter value can be tested bitwise for either
		/// side.
		/// </summary>
		Both  = 3,

		// The names the grid manager tools use.
		Start = Minus,
		End = Plus,
		ShiftToMinus = Minus,
		ShiftToPlus = Plus,
		Center = Both,
		// The name 039's handle menu uses: either side may extend.
		e_Top_Bottom = Both,
	}

}
